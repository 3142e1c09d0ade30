// Stand-in for the Unity engine (not Unity's code): time, input, assets, levels and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Time, keyboard and mouse read Engine's per-frame state, while Resources builds prefabs from
	/// JSON through reflection and caches each path it loads, misses included.
	/// </summary>
	public static class Time
	{
		public static float time => (float)Engine.time;
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { A, D, S, W, P, Space, Slash, Escape, UpArrow, DownArrow }

	public static class Input
	{
		public static Vector3 mousePosition => Engine.mousePosition;

		public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);

		public static bool GetKeyDown(KeyCode key) => Engine.pressed.Contains(key);

		public static bool GetKeyUp(KeyCode key) => Engine.released.Contains(key);

		public static bool GetButton(string buttonName) => buttonName == "Jump" && GetKey(KeyCode.Space);

		/// <summary>
		/// Gives only -1, 0 or 1 from W and S, and 0 for any other axis name; Unity's default
		/// Vertical axis also reads the arrow keys and smooths the value, and an unknown axis name
		/// throws.
		/// </summary>
		public static float GetAxis(string axisName) =>
			axisName == "Vertical" ? (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0) : 0;

		public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mousePressed;
	}

	/// <summary>
	/// Reads the Resources folder beside the build: a/b.json is a prefab, a/b.png a Texture2D, a/b.wav an AudioClip.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) => Load(path, typeof(Object));

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!loaded.TryGetValue(path, out Object asset))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
				string name = Path.GetFileName(path);
				asset = File.Exists(file + ".json") ? Prefab(JsonDocument.Parse(File.ReadAllText(file + ".json")).RootElement, null)
					: File.Exists(file + ".png") ? new Texture2D { name = name }
					: File.Exists(file + ".wav") ? new AudioClip { name = name }
					: null;
				loaded[path] = asset;
			}
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		/// <summary>{"name", "tag", "scale": [x, y, z], "components": {"Type": {"member": value}}, "children": [...]}</summary>
		static GameObject Prefab(JsonElement e, Transform parent)
		{
			GameObject go = new GameObject(e.GetProperty("name").GetString(), false);
			go.transform.parent = parent;
			if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
			if (e.TryGetProperty("scale", out JsonElement scale)) go.transform.localScale = (Vector3)Value(scale, typeof(Vector3));
			if (e.TryGetProperty("components", out JsonElement components))
			{
				foreach (JsonProperty c in components.EnumerateObject())
				{
					Type type = Type.GetType("UnityEngine." + c.Name) ?? Assembly.Load("Assembly-CSharp").GetType(c.Name, true);
					Component component = go.Attach((Component)Activator.CreateInstance(type));
					foreach (JsonProperty m in c.Value.EnumerateObject())
					{
						FieldInfo field = type.GetField(m.Name);
						field.SetValue(component, Value(m.Value, field.FieldType));
					}
				}
			}
			if (e.TryGetProperty("children", out JsonElement children))
			{
				foreach (JsonElement child in children.EnumerateArray()) Prefab(child, go.transform);
			}
			return go;
		}

		static object Value(JsonElement v, Type type) => v.ValueKind switch
		{
			JsonValueKind.Array => new Vector3(v[0].GetSingle(), v[1].GetSingle(), v[2].GetSingle()),
			JsonValueKind.Number => Convert.ChangeType(v.GetDouble(), type),
			JsonValueKind.String => v.GetString(),
			_ => v.GetBoolean(),
		};
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Carried out at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.pendingLevel = name;

		public static void Quit() => Engine.QuitRequested = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		/// <summary>
		/// Draws nothing; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}
}
