// Stand-in of the engine (Unity), the mod loader (BepInEx), the sprite layer (Futile) and the game's RWCustom helpers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Max(0f, Math.Min(1f, t));
		public static float InverseLerp(float a, float b, float value) => a == b ? 0f : Math.Max(0f, Math.Min(1f, (value - a) / (b - a)));
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}
}

namespace RWCustom {
	public static class Custom {
		public static float LerpMap(float value, float fromA, float fromB, float toA, float toB) => Mathf.Lerp(toA, toB, Mathf.InverseLerp(fromA, fromB, value));
		public static string GetFont() => "font";
	}
}

namespace BepInEx {
	public class BaseUnityPlugin { }

	[AttributeUsage(AttributeTargets.Class)]
	public class BepInPlugin : Attribute {
		public BepInPlugin(string GUID, string Name, string Version) { }
	}
}

public class FNode {
	public float x, y;
	public FContainer container;

	public void RemoveFromContainer() {
		container?.children.Remove(this);
		container = null;
	}
}

public class FContainer : FNode {
	public List<FNode> children = new List<FNode>();

	public void AddChild(FNode node) {
		node.RemoveFromContainer();
		children.Add(node);
		node.container = this;
	}
}

public class FLabel : FNode {
	public string text;
	/// <summary>
	/// The font name is ignored in this stub, unlike Futile, where an FLabel is drawn with the
	/// named font.
	/// </summary>
	public FLabel(string fontName, string text) { this.text = text; }
}
