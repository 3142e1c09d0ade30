// The host's part, not the engine: loads "MainMenu", then reads one command a line from standard input and
// prints a status line after each:
//   KEYS N     hold these keys (KeyCode names joined by +) for N frames, then let go
//   - N        wait N frames
//   mouse X Y  move the pointer to screen pixel X, Y (0, 0 at the bottom left)
//   click      press the left button for one frame
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Install();
		Engine.Load("MainMenu");
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			switch (words[0])
			{
				case "-":
					Run(int.Parse(words[1]));
					break;
				case "mouse":
					Engine.SetMouse(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
					break;
				case "click":
					Engine.SetMouseButton(true);
					Run(1);
					Engine.SetMouseButton(false);
					break;
				default:
					KeyCode[] keys = words[0].Split('+').Select(Enum.Parse<KeyCode>).ToArray();
					foreach (KeyCode k in keys) Engine.SetKey(k, true);
					Run(int.Parse(words[1]));
					foreach (KeyCode k in keys) Engine.SetKey(k, false);
					break;
			}
			Console.WriteLine(Status());
		}
	}

	static void Run(int frames)
	{
		for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Step();
	}

	/// <summary>Frame, level, the player's position and health, lives, the boss's health and the last frame's GUI list.</summary>
	static string Status()
	{
		GameObject mega = GameObject.Find("MegaMan"), state = GameObject.Find("GameState"), boss = GameObject.Find("Boomer");
		return "frame " + Engine.Frame + " | level " + Application.loadedLevelName
			+ (mega ? " | player " + mega.transform.position + " health " + mega.GetComponent<MegaManController>().health : "")
			+ (state ? " | lives " + state.GetComponent<GameState>().lives : "")
			+ (boss && boss.GetComponent<Enemy>() ? " | boss " + boss.GetComponent<Enemy>().health : "")
			+ " | gui [" + string.Join(", ", Engine.GuiList) + "]";
	}
}
