// Stand-in for the Unity engine (not Unity's code): drawing, cameras, layers and the GUI, kept as plain state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	/// <summary>
	/// Renderer visibility is worked out from orthographic camera bounds and layer masks, and every
	/// GUI call only records its text in Engine's draw list.
	/// </summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		/// <summary>Enabled, and its position inside the view of an enabled camera that draws its layer.</summary>
		public bool isVisible => enabled && Engine.Live().Select(g => g.GetComponent<Camera>())
			.Any(c => c is not null && c.enabled && c.Sees(transform.position, gameObject.layer));

		internal override Component Clone()
		{
			Renderer copy = (Renderer)base.Clone();
			copy.material = material.Clone();
			return copy;
		}
	}

	public class MeshRenderer : Renderer { }

	public class Material
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture;

		public Color color
		{
			get => GetColor("_Color");
			set => SetColor("_Color", value);
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;

		public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out Vector2 v) ? v : default;

		public void SetColor(string propertyName, Color color) => colors[propertyName] = color;

		public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color c) ? c : Color.white;

		internal Material Clone()
		{
			Material copy = new Material { mainTexture = mainTexture };
			foreach (var o in offsets) copy.offsets[o.Key] = o.Value;
			foreach (var c in colors) copy.colors[c.Key] = c.Value;
			return copy;
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { name = "RenderTexture"; }

		/// <summary>
		/// Does nothing here; in Unity, Release frees the texture's hardware resources.
		/// </summary>
		public void Release() { }
	}

	/// <summary>Looks along +z, orthographic.</summary>
	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public float fieldOfView = 60;
		public float orthographicSize = 5;
		public RenderTexture targetTexture;

		public static Camera mainCamera => Engine.Live().Where(g => g.tag == "MainCamera")
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c is not null && c.enabled);

		float HalfWidth => orthographicSize * Screen.width / Screen.height;

		/// <summary>Pixel (0, 0) is the bottom left of the screen.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 c = transform.position;
			// The ray always starts on the camera's z and points along +z, so every camera acts as
			// an unrotated orthographic one; Unity's ScreenPointToRay follows the camera's
			// rotation and, for a perspective camera (Unity's default), casts through the view
			// frustum.
			return new Ray(new Vector3(c.x + (position.x / Screen.width * 2 - 1) * HalfWidth,
				c.y + (position.y / Screen.height * 2 - 1) * orthographicSize, c.z), new Vector3(0, 0, 1));
		}

		internal bool Sees(Vector3 p, int layer)
		{
			Vector3 c = transform.position;
			return (cullingMask & (1 << layer)) != 0 && Math.Abs(p.x - c.x) <= HalfWidth && Math.Abs(p.y - c.y) <= orthographicSize;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public static class LayerMask
	{
		static Dictionary<string, int> layers;

		/// <summary>The layers listed in ProjectSettings/TagManager.asset beside the build; -1 for any other name.</summary>
		public static int NameToLayer(string layerName)
		{
			layers ??= File.ReadLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
				.Select(l => Regex.Match(l, @"Layer (\d+): (.+)$")).Where(m => m.Success)
				.ToDictionary(m => m.Groups[2].Value.Trim(), m => int.Parse(m.Groups[1].Value));
			return layers.TryGetValue(layerName, out int layer) ? layer : -1;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, settable numbers here; in Unity, Screen.width and Screen.height are
		/// read-only and report the actual window.
		/// </summary>
		public static int width = 800;
		public static int height = 600;
	}

	/// <summary>What the GUI calls draw goes to Engine.GuiList, the screen's stand-in.</summary>
	public static class GUI
	{
		public static Color color = Color.white;

		public static void Box(Rect position, string text) => Engine.Draw(text);

		/// <summary>True on the frame the left button goes down inside the rect; GUI y runs down from the top.</summary>
		public static bool Button(Rect position, string text)
		{
			Engine.Draw(text);
			Vector3 m = Input.mousePosition;
			float y = Screen.height - m.y;
			return Input.GetMouseButtonDown(0) && m.x >= position.x && m.x <= position.x + position.width
				&& y >= position.y && y <= position.y + position.height;
		}

		public static void DrawTexture(Rect position, Texture image) =>
			Engine.Draw(image.name + " " + color.a.ToString("0.00", CultureInfo.InvariantCulture));
	}

	public static class GUILayout
	{
		public static void Label(string text) => Engine.Draw(text);
	}
}
