/*
 * Checks the title screen: the blinking title, the cursor's three stops and what Space does at
 * each, including making only one GameState and asking Engine to quit.
 */
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
	[Fact]
	public void J1_title_blinks_and_space_makes_one_GameState_flashes_and_loads_LevelSelect()
	{
		Menu();
		// The title stays hidden for the first 30 frames and shows on the 31st.
		Renderer title = Find("Title").renderer;
		Frames(1);
		Assert.False(title.enabled);
		Frames(29);
		Assert.False(title.enabled);
		Frames(1);
		Assert.True(title.enabled);

		// Down, then Space, makes one GameState with 3 lives; LevelSelect loads 50 frames after
		// the press, not 49.
		Hold(1, KeyCode.DownArrow);
		Hold(1, KeyCode.Space);
		Assert.Contains("audio: megaman_enterstage", Output);
		Assert.Single(GameObject.FindGameObjectsWithTag("GameState"));
		Assert.Equal("GameState", Find("GameState").name);
		Frames(49);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Frames(1);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Assert.Equal(3, Find("GameState").GetComponent<GameState>().lives);

		// Space on a reloaded menu must not add a second GameState.
		Engine.Load("MainMenu");
		Frames(1);
		Hold(1, KeyCode.Space);
		Assert.Single(GameObject.FindGameObjectsWithTag("GameState"));
	}

	[Fact]
	public void J2_cursor_wraps_over_three_stops_shows_the_shooting_pose_and_acts_on_space()
	{
		Menu();
		Frames(1);
		// Down runs through stops 1, 2 and back to 0, and Up from 0 wraps to 2.
		float[] stops = { 3f, -1.4f, -6.5f };
		Assert.Equal(stops[0], Pos("MegaCursor").y);
		foreach (int i in new[] { 1, 2, 0 })
		{
			Hold(1, KeyCode.DownArrow);
			Assert.Equal(stops[i], Pos("MegaCursor").y);
		}
		Hold(1, KeyCode.UpArrow);
		Assert.Equal(stops[2], Pos("MegaCursor").y);
		Hold(1, KeyCode.UpArrow);

		// Space at the middle stop shows pose 80/90 for a frame, then 35/90, and stays on the
		// menu; Space at the bottom stop asks Engine to quit.
		Hold(1, KeyCode.Space);
		Assert.Equal(80f / 90f, OffsetX("MegaCursor"));
		Frames(1);
		Assert.Equal(35f / 90f, OffsetX("MegaCursor"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(Engine.QuitRequested);

		Hold(1, KeyCode.DownArrow);
		Hold(1, KeyCode.Space);
		Assert.True(Engine.QuitRequested);

		Menu();
		Frames(1);
		Hold(1, KeyCode.Space);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
	}
}
