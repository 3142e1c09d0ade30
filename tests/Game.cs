using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes as a player would: keys, mouse and frames.</summary>
static class Game
{
	static StringWriter output;

	/// <summary>What the game printed (sound lines, print, Debug.Log) since the last Menu.</summary>
	public static string Output => output.ToString();

	public static void Menu()
	{
		Engine.Reset();
		output = new StringWriter();
		System.Console.SetOut(output);
		Scenes.Install();
		Engine.Load("MainMenu");
	}

	/// <summary>From the title: Space makes the GameState and opens the stage select, a click on Boomer opens the stage.</summary>
	public static void Stage()
	{
		Menu();
		Hold(1, KeyCode.Space);
		Click(400, 300);
		Frames(20);
		Assert.Equal("boomer_kuwanger", Application.loadedLevelName);
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Step();
	}

	/// <summary>Holds the keys for n frames, then lets go; the release is seen on the next frame.</summary>
	public static void Hold(int n, params KeyCode[] keys)
	{
		foreach (KeyCode k in keys) Engine.SetKey(k, true);
		Frames(n);
		foreach (KeyCode k in keys) Engine.SetKey(k, false);
	}

	public static void Click(float x, float y)
	{
		Engine.SetMouse(x, y);
		Engine.SetMouseButton(true);
		Frames(1);
		Engine.SetMouseButton(false);
	}

	public static GameObject Find(string name) => GameObject.Find(name);

	public static MegaManController Mega => Find("MegaMan").GetComponent<MegaManController>();

	public static Vector3 Pos(string name) => Find(name).transform.position;

	public static void Put(string name, float x, float y) => Find(name).transform.position = new Vector3(x, y, 0);

	public static float OffsetX(string name) => Find(name).renderer.material.GetTextureOffset("_MainTex").x;
}
