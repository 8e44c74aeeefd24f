// Stand-in of the game's options menu (Remix): configurables, the option interface and the menu elements.
using System.Collections.Generic;
using Menu.Remix.MixedUI;
using UnityEngine;

public class Configurable<T> {
	public string key;
	public T Value;
}

public class ConfigurableInfo {
	public ConfigurableInfo(string description) { }
}

public class OptionInterface {
	public ConfigHolder config = new ConfigHolder();
	public OpTab[] Tabs;
	public virtual void Initialize() { }

	public class ConfigHolder {
		/// <summary>
		/// This stub only returns a new entry holding the default and drops the info; Remix's
		/// ConfigHolder also tracks the entry so its value can be saved and loaded.
		/// </summary>
		public Configurable<T> Bind<T>(string key, T defaultValue, ConfigurableInfo info) => new Configurable<T> { key = key, Value = defaultValue };
	}
}

public static class MachineConnector {
	static Dictionary<string, OptionInterface> registered = new Dictionary<string, OptionInterface>();
	public static void SetRegisteredOI(string modID, OptionInterface oi) => registered[modID] = oi;
	public static OptionInterface GetRegisteredOI(string modID) => registered[modID];
}

namespace Menu.Remix.MixedUI {
	public class UIelement {
		public Vector2 pos;
		public string description;
	}

	public class OpTab {
		public List<UIelement> items = new List<UIelement>();
		public OpTab(OptionInterface owner, string name) { }
		public void AddItems(params UIelement[] elements) => items.AddRange(elements);
	}

	public class OpCheckBox : UIelement {
		public Configurable<bool> cfgEntry;
		public OpCheckBox(Configurable<bool> config, Vector2 pos) { cfgEntry = config; this.pos = pos; }
	}

	public class OpLabel : UIelement {
		public string text;
		public OpLabel(float posX, float posY, string text) { pos = new Vector2(posX, posY); this.text = text; }
	}
}
