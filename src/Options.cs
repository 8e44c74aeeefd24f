/*
 * Builds the mod's options from a loader-registered instance: the constructor binds the two global
 * suppress toggles and fills the static visualizable list, giving each entry its own filter
 * toggles through Configs, and Initialize then lays all of them out as check boxes on one tab. The
 * statics are replaced by every construction, so the last Options built is the one
 * Labelling.Update and the tests read. Labelling.Update iterates visualizables, which stays null
 * until an Options has been constructed, while Initialize only matters for the menu.
 */
using System;
using System.Collections.Generic;
using Menu.Remix.MixedUI;
using UnityEngine;
using static zallerio.SuperVis.VisualizableGetters;

namespace zallerio.SuperVis {
	/// <summary>
	/// The mod's options menu: the two global toggles, and every visualizable with its filter toggles.
	/// </summary>
	public class Options : OptionInterface {
		/// <summary>
		/// Static and assigned in the constructor, so they are null before the first Options exists
		/// and are rebound, starting false again, by each later one.
		/// </summary>
		public static Configurable<bool> suppressGrabbedObjects, suppressStuckSpears;
		public static List<Visualizable> visualizables;

		/// <summary>
		/// Used as an open end of a float's show range; in the tests that range is exclusive, so 0f
		/// to Infinity shows only values above zero and -Infinity to 1f, as for Health, shows only
		/// values below 1.
		/// </summary>
		const float Infinity = float.PositiveInfinity;
		/// <summary>
		/// The order here is the column order in Initialize, since each toggle's x comes from its
		/// index in this array; "Object" and "Always" are kept only when Configs is asked for them.
		/// </summary>
		static readonly string[] keys = { "Dead", "Player", "Small", "Creature", "Object", "Always" };

		public Options() {
			suppressGrabbedObjects = config.Bind("SuppressGrabbedObjects", false, new ConfigurableInfo("Hide the labels of grabbed objects"));
			suppressStuckSpears = config.Bind("SuppressStuckSpears", false, new ConfigurableInfo("Hide the labels of stuck spears"));
			// Thirty-one entries: 26 floats and 5 strings. The 5 floats passed objects true get
			// six toggles each (30), the other 21 floats five each (105) and the strings four each
			// (20), so with the two suppress toggles the menu holds 157 check boxes.
			visualizables = new List<Visualizable> {
				Float("Mass", "Total mass", "{0:F2}", Mass, 0f, Infinity, true),
				Float("Velocity", "Speed of the first chunk", "{0:F2}", Velocity, 0f, Infinity, true),
				Float("ActualVelocity", "Distance moved per frame", "{0:F2}", ActualVelocity, 0f, Infinity, true),
				Float("Blind", "Frames left blind", "{0:F0}", Blind, 0f, Infinity),
				Float("Deaf", "Frames left deaf", "{0:F0}", Deaf, 0f, Infinity),
				Float("Stun", "Frames left stunned", "{0:F0}", Stun, 0f, Infinity),
				Float("Aerobic", "Player's aerobic level", "{0:F2}", Aerobic, 0f, Infinity),
				Float("Drown", "Player's drowning", "{0:F2}", Drown, 0f, Infinity),
				Float("Health", "Health", "{0:F2}", Health, -Infinity, 1f),
				Float("Breath", "Air in the lungs", "{0:F2}", Breath, -Infinity, 1f),
				Float("Threat", "Threat to the first player", "{0:F2}", Threat, 0f, Infinity),
				String("Animation", "Player's animation and frame", Animation),
				String("BodyMode", "Player's body mode", BodyMode),
				Float("Poison", "Poison level", "{0:F2}", Poison, 0f, Infinity),
				Float("Wiggle", "Player's wiggle", "{0:F2}", Wiggle, 0f, Infinity),
				Float("eWiggle", "Player's effective wiggle", "{0:F2}", eWiggle, 0f, Infinity),
				Float("GrabbedBy", "Number of grabbers", "{0:F0}", GrabbedBy, 0f, Infinity, true),
				Float("StuckObjects", "Number of stuck objects", "{0:F0}", StuckObjects, 0f, Infinity, true),
				Float("CicadaStamina", "Cicada's stamina", "{0:F2}", CicadaStamina, -Infinity, 1f),
				String("Position", "Position and room tile", Position),
				String("Behavior", "AI behavior", Behavior),
				Float("ProtoEat", "Proto eat value", "{0:F2}", ProtoEat, -Infinity, Infinity),
				String("Emotion", "Emotion", Emotion),
				Float("KillTagCounter", "Frames left on the kill tag", "{0:F0}", KillTagCounter, 0f, Infinity),
				Float("UtilityFriend", "Friend tracker utility", "{0:F2}", UtilityFriend, 0f, Infinity),
				Float("UtilityPrey", "Prey tracker utility", "{0:F2}", UtilityPrey, 0f, Infinity),
				Float("UtilityThreat", "Threat tracker utility", "{0:F2}", UtilityThreat, 0f, Infinity),
				Float("UtilityInjury", "Injury tracker utility", "{0:F2}", UtilityInjury, 0f, Infinity),
				Float("UtilityNoise", "Noise tracker utility", "{0:F2}", UtilityNoise, 0f, Infinity),
				Float("SocialMemoryLike", "Remembered like of the first player", "{0:F2}", SocialMemoryLike, -Infinity, Infinity),
				Float("LikeOfPlayer", "AI's like of the first player", "{0:F2}", LikeOfPlayer, -Infinity, Infinity),
			};
		}

		/// <summary>
		/// Every float gets the "Always" toggle; "Object" is added only when objects is true, as
		/// for Mass or GrabbedBy.
		/// </summary>
		VisualizableFloat Float(string name, string description, string formatCode, Func<UpdatableAndDeletable, float> getter, float minInt, float maxInt, bool objects = false) {
			return new VisualizableFloat(name, description, formatCode, getter, minInt, maxInt, Configs(name, objects, true));
		}

		/// <summary>
		/// Strings get neither "Object" nor "Always", leaving Dead, Player, Small and Creature.
		/// </summary>
		VisualizableString String(string name, string description, Func<UpdatableAndDeletable, string> getter) {
			return new VisualizableString(name, description, getter, Configs(name, false, false));
		}

		/// <summary>
		/// One toggle, starting off, for each filter key that applies; each config key is the name
		/// and the filter key joined by "_".
		/// </summary>
		Dictionary<string, Configurable<bool>> Configs(string name, bool objects, bool always) {
			// Keys are indexed by filter key alone, so a visualizable's configs look like
			// ["Object"] while the saved config key is, for example, "Mass_Object".
			var configs = new Dictionary<string, Configurable<bool>>();
			foreach (var key in keys) {
				if ((key != "Object" || objects) && (key != "Always" || always)) {
					configs[key] = config.Bind($"{name}_{key}", false, new ConfigurableInfo($"Show {name}: {key}"));
				}
			}
			return configs;
		}

		public override void Initialize() {
			var tab = new OpTab(this, "SuperVis");
			Tabs = new[] { tab };
			for (int i = 0; i < visualizables.Count; i++) {
				var visualizable = visualizables[i];
				// Rows step down 18 units from 570; the last of the 31 rows, i = 30, lands at y =
				// 30, just above the suppress row at 12.
				float y = 570f - 18f * i;
				tab.AddItems(new OpLabel(10f, y, visualizable.displayName) { description = visualizable.description });
				foreach (var toggle in visualizable.configs) {
					// Columns are 78 units apart from 120, so "Always" at index 5 sits at x = 510
					// with its label at 538, still inside the 560 width the tests check.
					float x = 120f + 78f * Array.IndexOf(keys, toggle.Key);
					tab.AddItems(new OpCheckBox(toggle.Value, new Vector2(x, y)), new OpLabel(x + 28f, y, toggle.Key));
				}
			}
			// Both global toggles share the bottom row, below every visualizable row.
			tab.AddItems(new OpCheckBox(suppressGrabbedObjects, new Vector2(10f, 12f)), new OpLabel(38f, 12f, "Suppress grabbed objects"),
				new OpCheckBox(suppressStuckSpears, new Vector2(300f, 12f)), new OpLabel(328f, 12f, "Suppress stuck spears"));
		}
	}
}
