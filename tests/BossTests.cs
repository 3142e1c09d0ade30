/*
 * Drives the boss stage from outside and checks the Boomer fight through scene state and printed
 * output. Each test starts from Stage, often with a fixed Random.seed so the boss's random choices
 * repeat, and reaches the boss room with the P key. Progress is judged by polling Boss.intro frame
 * by frame, and by reading sprite offsets and texture names. Tests also count or parse the sound
 * and teleport lines that Game.Output collects.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Game;

public class BossTests
{
	/// <summary>
	/// Looked up by name on every use, so it reads the Boomer of whichever scene is loaded, even
	/// after a test calls Stage again.
	/// </summary>
	static BoomerAI Boss => Find("Boomer").GetComponent<BoomerAI>();

	/// <summary>
	/// The bar's texture name carries the health it shows, such as BHealth28 for 28.
	/// </summary>
	static Texture Bar => Find("boomerHealth").renderer.material.mainTexture;

	/// <summary>P to the boss room, then frames until the boss's intro is over.</summary>
	static void EnterBossRoom(int seed)
	{
		Stage();
		// The seed is set once the stage is loaded, so the boss's random picks in this run follow
		// it.
		Random.seed = seed;
		Frames(1);
		Hold(1, KeyCode.P);
		// Polls at most 600 frames; if intro never turns true, the assert below fails instead of
		// the loop running on.
		for (int i = 0; i < 600 && !Boss.intro; i++) Frames(1);
		Assert.True(Boss.intro);
	}

	[Fact]
	public void J17_entry_walks_in_fills_the_bar_teleports_four_times_and_hands_over_the_music()
	{
		Stage();
		Random.seed = 0;
		Frames(1);
		Hold(1, KeyCode.P);
		Frames(1);
		// One frame after P, the player no longer takes input while the room's entry plays.
		Assert.False(Mega.canInput);
		// A is held for 60 frames, yet x ends past 205, so the key does not steer the entry's
		// walk.
		Hold(60, KeyCode.A);
		Assert.True(Pos("MegaMan").x > 205);
		// Until the entry is over, both the boss and its bar are hidden.
		Assert.True(Find("boomerHealth").renderer.enabled == false && Find("Boomer").renderer.enabled == false);
		Frames(80);
		// After 80 more frames the AtBoss object is gone and time runs at normal speed again.
		Assert.Null(Find("AtBoss"));
		Assert.Equal(1f, Time.timeScale);
		for (int i = 0; i < 600 && !Boss.intro; i++) Frames(1);
		// Once the intro is over, the player has stopped at x 207.5, within 0.02.
		Assert.Equal(207.5f, Pos("MegaMan").x, 0.02);
		Assert.True(Find("boomerHealth").renderer.enabled && Find("Boomer").renderer.enabled);
		Assert.Contains("audio: megaman_healthgain", Output);
		// Exactly four teleport sounds must be in the output by the end of the intro.
		Assert.Equal(4, Regex.Matches(Output, "audio: boomer_teleport").Count);
		Assert.Contains("audio: boomerNoise", Output);
		// Two extra frames pass before the music check; after them the boss music's source and
		// listener are on and the player's listener is off.
		Frames(2);
		Assert.True(Find("bossmusic").audio.enabled && Find("bossmusic").GetComponent<AudioListener>().enabled);
		Assert.False(Find("MegaMan").GetComponent<AudioListener>().enabled);
		Assert.True(Mega.canInput);
	}

	[Fact]
	public void J18_after_the_intro_the_boss_faces_the_player_and_throws_BoomerBullets_with_its_frames()
	{
		EnterBossRoom(5);
		// A negative x scale means the boss faces left, toward the player, who stands at about
		// 207.5.
		Assert.True(Find("Boomer").transform.localScale.x < 0);
		var frames = new System.Collections.Generic.List<float>();
		for (int i = 0; i < 90; i++)
		{
			Frames(1);
			// Sprite offsets are recorded only on frames where the boss is throwing.
			if (Boss.isThrowing) frames.Add(OffsetX("Boomer"));
		}
		// Distinct keeps each offset's first appearance in order, and SkipWhile drops any offsets
		// before the first expected one, so the three offsets must come in exactly this order.
		Assert.Equal(new[] { 0.30769232f, 0.23076923f, 0.15384616f }, frames.Distinct().SkipWhile(f => f != 0.30769232f));
		GameObject thrown = GameObject.FindGameObjectsWithTag("Enemy").First(g => g.name == "BoomerBullet");
		// The thrown BoomerBullet carries PlayerShot and flies left, toward the player.
		Assert.True(thrown.GetComponent<PlayerShot>().direction.x < 0);
		// Moving the player to x 217, right of the boss, turns the boss around within two frames.
		Put("MegaMan", 217, 0.5f);
		Frames(2);
		Assert.True(Find("Boomer").transform.localScale.x > 0);
	}

	[Fact]
	public void Boss_picks_its_attack_by_distance_and_dashes_a_unit_a_frame()
	{
		// Each gap is how far left of x 214 the player is put, and allowed lists the currentAttack
		// values accepted at that range, an empty name included for the closest one. Each gap is
		// tried with seeds 0 to 3.
		foreach ((float gap, string[] allowed) in new[] { (4f, new[] { "Teleport", "Throw" }), (2f, new[] { "Dash", "Throw" }), (1.2f, new[] { "Grab", "" }) })
		{
			for (int seed = 0; seed < 4; seed++)
			{
				Stage();
				Random.seed = seed;
				// Setting intro directly skips the entry, so the fight starts at once.
				Boss.intro = true;
				Put("MegaMan", 214 - gap, 0.5f);
				// 61 frames give the boss time to pick its first attack.
				Frames(61);
				Assert.Contains(Boss.currentAttack, allowed);
				if (Boss.currentAttack == "Grab")
				{
					Frames(45);
					// After 45 more frames, a grab has taken 2 of the player's 20 health.
					Assert.Equal(18, Mega.health);
				}
				if (Boss.currentAttack != "Dash") continue;
				// After 44 frames the dash is underway, and the next single frame must move the
				// boss exactly one unit left, within 0.01.
				Frames(44);
				float x = Pos("Boomer").x;
				Frames(1);
				Assert.Equal(x - 1, Pos("Boomer").x, 0.01);
				// Ten frames later the dash is over; with a 2-unit gap the player stands at 212,
				// one unit short of where the boss halts.
				Frames(10);
				Assert.False(Boss.isDashing);
				// The probe ahead meets the player, so the dash stops there.
				Assert.Equal(213, Pos("Boomer").x, 0.01);
			}
		}
	}

	[Fact]
	public void Teleports_stay_inside_their_bands()
	{
		EnterBossRoom(0);
		Frames(300);
		// Collects every x printed after "TELEPORTING to x = ", parsed with the invariant culture
		// so the decimal point reads the same on every machine.
		float[] xs = Regex.Matches(Output, @"TELEPORTING to x = ([\d.]+)").Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
		Assert.True(xs.Length > 4);
		// The first four teleports each land between 212.5 and 215.6, and each lands at least one
		// unit from the one before; later ones may range over 209.5 to 216.6.
		Assert.All(xs.Take(4), x => Assert.InRange(x, 212.5f, 215.6f));
		for (int i = 1; i < 4; i++) Assert.True(System.Math.Abs(xs[i] - xs[i - 1]) >= 1);
		Assert.All(xs.Skip(4), x => Assert.InRange(x, 209.5f, 216.6f));
	}

	[Fact]
	public void J19_the_bar_follows_the_boss_health_only_after_the_intro()
	{
		Stage();
		Frames(1);
		// Health set before the intro does not reach the bar, whose texture stays null.
		Find("Boomer").GetComponent<Enemy>().health = 10;
		Frames(5);
		Assert.Null(Bar);
		Find("Boomer").GetComponent<Enemy>().health = 28;
		// The bar shows the health in effect when the intro ends, 28, then follows a change to 10
		// within one frame.
		Hold(1, KeyCode.P);
		for (int i = 0; i < 600 && !Boss.intro; i++) Frames(1);
		Assert.Equal("BHealth28", Bar.name);
		Find("Boomer").GetComponent<Enemy>().health = 10;
		Frames(1);
		Assert.Equal("BHealth10", Bar.name);
	}

	[Fact]
	public void J20_at_zero_health_the_boss_explodes_hides_with_its_bar_and_the_menu_loads_7_s_later()
	{
		EnterBossRoom(5);
		// The player is put two units left of the boss, and health 1 lets a single uncharged shot
		// finish it.
		Put("MegaMan", Pos("Boomer").x - 2, 0.5f);
		Find("Boomer").GetComponent<Enemy>().health = 1;
		Hold(1, KeyCode.Slash);
		Frames(8);
		// Eight frames after the shot, the boss, its collider and its bar are all off, and the
		// rising sparkle has spawned.
		Assert.False(Find("Boomer").renderer.enabled || Find("Boomer").collider.enabled || Find("boomerHealth").renderer.enabled);
		Assert.NotNull(Find("Sparkle Rising(Clone)"));
		Assert.Contains("audio: music_stageclear", Output);
		// Health is sampled here and must be unchanged 400 frames on, with the stage still loaded;
		// 30 frames after that, the main menu has loaded.
		int health = Mega.health;
		Frames(400);
		Assert.Equal((health, "boomer_kuwanger"), (Mega.health, Application.loadedLevelName));
		Frames(30);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
