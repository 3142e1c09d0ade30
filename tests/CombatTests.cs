/*
 * Checks the player's shooting, damage, pickups and sprites, the enemies' movement, firing and
 * animation, and the pause menu, each test from a freshly loaded stage. Tests steer the game only
 * through Game's key, mouse and frame helpers, and they move objects directly with Put. They then
 * assert on positions, component fields, texture offsets and names, and the sound lines in Output.
 * Several tests fix Random.seed so that enemy drops come out the same on every run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class CombatTests
{
	/// <summary>The newest shot out: the child that carries PlayerShot.</summary>
	static PlayerShot LastShot(string tag) => GameObject.FindGameObjectsWithTag(tag).Last(g => g.name == "Bullet").GetComponent<PlayerShot>();

	static int Count(string text) => Output.Split(text).Length - 1;

	/// <summary>
	/// Puts the player on the enemy's exact position, so the next frame counts as contact.
	/// </summary>
	static void Touch(string enemy) => Find("MegaMan").transform.position = Pos(enemy);

	[Fact]
	public void J7_shots_charge_levels_cap_and_range()
	{
		// One tap fires an uncharged Bullet with damage 1, rate 0.15 and direction +x, and the
		// bullet is gone within 60 frames.
		Stage();
		Frames(1);
		Hold(1, KeyCode.Slash);
		Frames(1);
		PlayerShot shot = LastShot("Player");
		Assert.Equal((1f, 0.15f, 1f), (shot.damage, shot.rate, shot.direction.x));
		Assert.Contains("audio: megaman_bustershot", Output);
		Frames(60);
		Assert.Null(Find("Bullet(Clone)"));

		// Holding for 62 frames reaches the middle charge: the charge effect is parented to the
		// player, and the shot released next frame deals 2, is scaled 1.5 and tinted blue.
		Hold(62, KeyCode.Slash);
		Assert.Equal(Find("MegaMan").transform, Find("ChargeMed(Clone)").transform.parent);
		Frames(1);
		shot = LastShot("Player");
		// The scale is read from the shot's root, because PlayerShot sits on a child of the
		// spawned bullet.
		Assert.Equal((2f, 1.5f), (shot.damage, shot.transform.root.localScale.x));
		Assert.Equal(Color.blue, shot.renderer.material.color);
		Assert.Contains("audio: megaman_chargeshot", Output);
		Frames(60);

		// Holding for 130 frames reaches full charge: damage 4, scale 2 and cyan, and the charge
		// effect is gone from the player once the shot leaves.
		Hold(130, KeyCode.Slash);
		Assert.NotNull(Find("ChargeFull(Clone)"));
		Frames(1);
		shot = LastShot("Player");
		Assert.Equal((4f, 2f), (shot.damage, shot.transform.root.localScale.x));
		Assert.Equal(Color.cyan, shot.renderer.material.color);
		Assert.Equal(0, Find("MegaMan").transform.childCount);
		Frames(60);

		// Four taps on four frames leave only three bullets out at once.
		for (int i = 0; i < 4; i++) Hold(1, KeyCode.Slash);
		Frames(1);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Player").Count(g => g.name == "Bullet"));
		Frames(60);

		// One frame of A turns the player left, and a shot fired that way is gone within 20
		// frames.
		Hold(1, KeyCode.A);
		Frames(1);
		Hold(1, KeyCode.Slash);
		Frames(20);
		Assert.Null(Find("Bullet(Clone)"));
	}

	[Fact]
	public void J8_enemy_contact_hurts_death_costs_a_life_and_reloads_and_game_over_goes_to_the_menu()
	{
		Stage();
		// The lives counter reads 3 after the stage has run two frames.
		Frames(2);
		Assert.Equal("3", Find("MegaLivesAmount").GetComponent<TextMesh>().text);
		// Contact costs 2 health, from 20 to 18, hides the player's renderer at once and plays the
		// hit sound.
		Touch("Tortoise");
		Frames(1);
		Assert.Equal(18, Mega.health);
		Assert.False(Find("MegaMan").renderer.enabled);
		Assert.Contains("audio: megaman_gettinghit", Output);

		// The player is moved away and given two frames before it is touched again.
		Put("MegaMan", 3, 0.5f);
		Frames(2);
		// With 2 health left, the same 2-point contact is fatal: the death sound plays, and a
		// frame later health is back to 20, the player is at y 0.5 and the counter reads 2.
		Mega.health = 2;
		Touch("Tortoise");
		Frames(1);
		Assert.Contains("audio: megaman_death_sound", Output);
		Frames(1);
		Assert.Equal((20, 0.5f), (Mega.health, Pos("MegaMan").y));
		Assert.Equal("2", Find("MegaLivesAmount").GetComponent<TextMesh>().text);

		// Game over, twice: the second loads the menu as the first did.
		for (int round = 0; round < 2; round++)
		{
			// With lives at 0, a fatal contact loads MainMenu at once, and the GameState found
			// there reports 2 lives. Space and a click at (400, 300) then reach the stage again,
			// so the second round must behave the same.
			Find("GameState").GetComponent<GameState>().lives = 0;
			Mega.health = 2;
			Touch("Tortoise");
			Frames(1);
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Equal(2, Find("GameState").GetComponent<GameState>().lives);
			Hold(1, KeyCode.Space);
			Click(400, 300);
			Frames(21);
		}
	}

	[Fact]
	public void J9_health_adds_five_one_at_a_time_up_to_twenty_life_adds_one_and_a_lone_item_goes_after_10_s()
	{
		Stage();
		Frames(1);
		// A Health pickup on the player gives 1 health on the first frame and disappears, then
		// adds one point at a time until 10 has become 15 after 30 more frames.
		Mega.health = 10;
		Object.Instantiate(Resources.Load("Health"), Pos("MegaMan"), Quaternion.identity);
		Frames(1);
		Assert.Equal(11, Mega.health);
		Assert.Null(Find("Health(Clone)"));
		Frames(30);
		Assert.Equal(15, Mega.health);
		Assert.Contains("audio: megaman_healthgain", Output);
		// From 18, a pickup only reaches 20, the cap.
		Mega.health = 18;
		Object.Instantiate(Resources.Load("Health"), Pos("MegaMan"), Quaternion.identity);
		Frames(30);
		Assert.Equal(20, Mega.health);

		// A Life pickup raises lives from 3 to 4.
		Object.Instantiate(Resources.Load("Life"), Pos("MegaMan"), Quaternion.identity);
		Frames(1);
		Assert.Equal(4, Find("GameState").GetComponent<GameState>().lives);
		Assert.Contains("audio: pick_up_1up", Output);

		// A Health pickup left away from the player, at (8, 1), is still there after 595 frames
		// and gone 10 frames later.
		Object.Instantiate(Resources.Load("Health"), new Vector3(8, 1, 0), Quaternion.identity);
		Frames(595);
		Assert.NotNull(Find("Health(Clone)"));
		Frames(10);
		Assert.Null(Find("Health(Clone)"));
	}

	[Fact]
	public void J10_health_bar_shows_the_players_health()
	{
		Stage();
		Frames(1);
		// The bar's texture is named Health followed by the health value, and it follows a change
		// within one frame.
		Assert.Equal("Health20", Find("MegaHealth").renderer.material.mainTexture.name);
		Mega.health = 14;
		Frames(1);
		Assert.Equal("Health14", Find("MegaHealth").renderer.material.mainTexture.name);
	}

	[Fact]
	public void J11_player_sprite_follows_stand_idle_run_jump_slide_and_shoot()
	{
		Stage();
		Frames(2);
		// Offsets are in ninetieths of the sheet: 0 standing, 5/90 after 90 idle frames, 10/90 to
		// 25/90 running, 35/90 jumping, 30/90 sliding after S and 60/90 shooting.
		Assert.Equal(0f, OffsetX("MegaMan"));
		Frames(90);
		Assert.Equal(5f / 90f, OffsetX("MegaMan"));
		var seen = new HashSet<float>();
		Engine.SetKey(KeyCode.D, true);
		for (int i = 0; i < 40; i++)
		{
			Frames(1);
			seen.Add(OffsetX("MegaMan"));
		}
		Engine.SetKey(KeyCode.D, false);
		// Each of the four run offsets must appear among those seen over the 40 frames of D; other
		// offsets may appear too.
		Assert.Superset(new HashSet<float> { 10f / 90f, 15f / 90f, 20f / 90f, 25f / 90f }, seen);
		Hold(3, KeyCode.Space);
		Assert.Equal(35f / 90f, OffsetX("MegaMan"));
		Frames(60);
		Hold(1, KeyCode.S);
		Assert.Equal(30f / 90f, OffsetX("MegaMan"));
		Frames(5);
		Hold(1, KeyCode.Slash);
		Frames(1);
		Assert.Equal(60f / 90f, OffsetX("MegaMan"));
		// From x 10.8 the player runs right for 12 frames, then jumps with W held for 25 frames,
		// which must leave it on the ladder with the climbing offset 40/90.
		Put("MegaMan", 10.8f, 0.5f);
		Frames(30);
		Engine.SetKey(KeyCode.D, true);
		Frames(12);
		Hold(25, KeyCode.Space, KeyCode.W);
		Engine.SetKey(KeyCode.D, false);
		Assert.True(Mega.isAttachedToLadder);
		Assert.Equal(40f / 90f, OffsetX("MegaMan"));
	}

	[Fact]
	public void J12_a_shot_takes_its_damage_with_a_red_flash_and_at_zero_the_enemy_explodes_drops_and_goes()
	{
		Stage();
		// Seed 1 makes the tortoise leave a Health pickup when it dies further down.
		Random.seed = 1;
		// From x 46, a shot reaches the tortoise within 30 frames and takes it from 3 health to 2.
		Put("MegaMan", 46, 0.5f);
		Frames(1);
		Hold(1, KeyCode.Slash);
		Frames(30);
		Enemy tortoise = Find("Tortoise").GetComponent<Enemy>();
		Assert.Equal(2, tortoise.health);
		// The hit tints the tortoise red, and 60 frames later the tint is back to white.
		Assert.Equal(Color.red, tortoise.renderer.material.color);
		Assert.Contains("audio: enemy_gettinghit", Output);
		Frames(60);
		Assert.Equal(Color.white, tortoise.renderer.material.color);

		// At 1 health, the next shot kills it: it is removed, explodes and leaves its drop.
		tortoise.health = 1;
		Hold(1, KeyCode.Slash);
		Frames(30);
		Assert.Null(Find("Tortoise"));
		Assert.Contains("audio: enemy_explosion", Output);
		Assert.NotNull(Find("explosion(Clone)"));
		Assert.NotNull(Find("Health(Clone)"));
	}

	[Fact]
	public void Drops_are_Health_one_in_two_else_Life_one_in_five_and_enemy_shots_never_hurt_enemies()
	{
		// Each seed fixes what the dying tortoise leaves: seed 1 a Health pickup, seed 12 a Life
		// pickup and seed 0 nothing.
		foreach ((int seed, string drop) in new[] { (1, "Health"), (12, "Life"), (0, null) })
		{
			Stage();
			Random.seed = seed;
			Put("MegaMan", 46, 0.5f);
			Frames(1);
			Find("Tortoise").GetComponent<Enemy>().health = 1;
			Hold(1, KeyCode.Slash);
			Frames(30);
			Assert.Null(Find("Tortoise"));
			// The two lookups are used as booleans here, so the left side is true when either
			// pickup exists.
			Assert.Equal(drop != null, Find("Health(Clone)") || Find("Life(Clone)"));
			if (drop != null) Assert.NotNull(Find(drop + "(Clone)"));
		}

		Stage();
		// The player at x 93 and the Flier at (91.5, 1.5) share 130 frames; the player loses
		// health while the Flier keeps its 3.
		Put("MegaMan", 93, 0.5f);
		Put("Flier", 91.5f, 1.5f);
		Frames(130);
		Assert.True(Mega.health < 20);
		Assert.Equal(3, Find("Flier").GetComponent<Enemy>().health);
	}

	[Fact]
	public void J13_enemies_move_at_their_speed_turn_at_their_distance_flip_and_stop_without_canMove()
	{
		Stage();
		// After 50 frames, the tortoise is at x 51 and the Flier at y 3, each within 0.05, and the
		// SineFaller is past x 60 and below y 2.
		Frames(50);
		Assert.Equal(51f, Pos("Tortoise").x, 0.05);
		Assert.Equal(3f, Pos("Flier").y, 0.05);
		Assert.True(Pos("SineFaller").x > 60 && Pos("SineFaller").y < 2);
		// Another 60 frames turn the tortoise: it faces -1, its x scale is negative and it is back
		// under x 52.
		Frames(60);
		Assert.Equal(-1, Find("Tortoise").GetComponent<Enemy>().facing);
		Assert.True(Find("Tortoise").transform.localScale.x < 0);
		Assert.True(Pos("Tortoise").x < 52);

		// With its shooter off and canMove false, the tortoise holds the same x over 30 frames.
		Find("Tortoise").GetComponent<EnemyShoot>().enabled = false;
		Find("Tortoise").GetComponent<Enemy>().canMove = false;
		float x = Pos("Tortoise").x;
		Frames(30);
		Assert.Equal(x, Pos("Tortoise").x);
	}

	[Fact]
	public void J14_patrol_goes_waits_comes_back_and_a_click_on_the_helper_sets_a_new_path()
	{
		Stage();
		// The patroller reaches x 83 by frame 61, waits there 30 frames, and is back at 80 after
		// 90 more.
		Frames(61);
		Assert.Equal(83f, Pos("Patroller").x, 0.06);
		Frames(30);
		Assert.Equal(83f, Pos("Patroller").x, 0.06);
		Frames(90);
		Assert.Equal(80f, Pos("Patroller").x, 0.06);

		Stage();
		// With setPatrol on and the player at x 76, a patrolHelper is spawned and the patroller
		// stays at 80.
		Find("Patroller").GetComponent<EnemyPatrol>().setPatrol = true;
		Put("MegaMan", 76, 0.5f);
		Frames(2);
		Assert.NotNull(Find("patrolHelper(Clone)"));
		Assert.Equal(80f, Pos("Patroller").x);
		// By ScreenPointToRay's maths, on the 800 by 600 screen and with the default orthographic
		// size of 5, pixel (640, 480) lies 4 units right and 3 units up from the camera's centre;
		// 61 frames later the patroller is at (80, 3.5).
		Click(640, 480);
		Frames(61);
		Assert.Equal(80f, Pos("Patroller").x, 0.06);
		Assert.Equal(3.5f, Pos("Patroller").y, 0.06);
	}

	[Fact]
	public void J15_targeting_enemy_faces_and_fires_every_timer_and_others_fire_only_when_their_ray_meets_the_player()
	{
		Stage();
		// With the player at x 86, the wall turret faces left by frame 59 without firing, then by
		// frame 61 fires a left-bound shot with damage 1 and rate 0.1.
		Put("MegaMan", 86, 0.5f);
		Frames(59);
		Assert.Equal(-1, Find("WallTurret").GetComponent<Enemy>().facing);
		Assert.Null(Find("Bullet(Clone)"));
		Frames(2);
		PlayerShot shot = LastShot("Enemy");
		Assert.Equal((1f, 0.1f), (shot.damage, shot.rate));
		Assert.True(shot.direction.x < 0);
		// 60 frames later a second enemy bullet is out.
		Frames(60);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Count(g => g.name == "Bullet"));

		Stage();
		// At x 20 no enemy fires in 120 frames, but at x 47 an enemy shot is out on the next
		// frame.
		Put("MegaMan", 20, 0.5f);
		Frames(120);
		Assert.Null(Find("Bullet(Clone)"));
		Put("MegaMan", 47, 0.5f);
		Frames(1);
		Assert.Equal("Enemy", LastShot("Enemy").tag);
	}

	[Fact]
	public void J16_enemy_sprites_cycle_every_015_s_and_the_turret_follows_moving_and_stopping()
	{
		Stage();
		var tortoise = new List<float>();
		var faller = new List<float>();
		var turret = new List<float>();
		// Sampling every 9th frame steps the tortoise's offset by 0.25 and the SineFaller's by
		// 0.2, and both wrap to 0 on the fifth sample.
		for (int i = 0; i < 45; i++)
		{
			Frames(1);
			if (i % 9 == 0) tortoise.Add(OffsetX("Tortoise"));
			if (i % 9 == 0) faller.Add(OffsetX("SineFaller"));
			// The turret's offset is read on y every frame, and while the player is away it passes
			// only 0.4, 0.2 and 0, in that order.
			turret.Add(Find("WallTurret").renderer.material.GetTextureOffset("_MainTex").y);
		}
		Assert.Equal(new[] { 0f, 0.25f, 0.5f, 0.75f, 0f }, tortoise);
		Assert.Equal(new[] { 0f, 0.2f, 0.4f, 0.6f, 0f }, faller);
		Assert.Equal(new[] { 0.4f, 0.2f, 0f }, turret.Distinct());
		// Once the player stands at x 86, the turret's y offset moves to 0.6 and, 20 frames later,
		// to 0.8.
		Put("MegaMan", 86, 0.5f);
		Frames(2);
		Assert.Equal(0.6f, Find("WallTurret").renderer.material.GetTextureOffset("_MainTex").y);
		Frames(20);
		Assert.Equal(0.8f, Find("WallTurret").renderer.material.GetTextureOffset("_MainTex").y);
	}

	[Fact]
	public void J21_escape_pauses_everything_and_Resume_Escape_or_Exit_ends_it()
	{
		Stage();
		Frames(1);
		// A shot is fired first, so the pause can be seen to freeze it too.
		Hold(1, KeyCode.Slash);
		Frames(1);
		// Escape stops time, draws the two buttons, and disables the player, the shot and the
		// tortoise's shooter.
		Hold(1, KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(new[] { "Resume", "Exit" }, Engine.GuiList);
		Assert.False(Mega.enabled);
		Assert.False(Find("Bullet").GetComponent<PlayerShot>().enabled);
		Assert.False(Find("Tortoise").GetComponent<EnemyShoot>().enabled);
		Vector3 tortoise = Pos("Tortoise"), shot = Pos("Bullet");
		// Thirty frames of D while paused move nothing, and the player stays at x 0.
		Hold(30, KeyCode.D);
		Assert.Equal((tortoise, shot, 0f), (Pos("Tortoise"), Pos("Bullet"), Pos("MegaMan").x));

		// GUI y runs down from the top, so on the 600-pixel-high screen a click at y 425 lands at
		// GUI y 175, on Resume, and a click at y 375 lands at GUI y 225, on Exit.
		Click(400, 425);
		Assert.Equal(1f, Time.timeScale);
		// Resuming re-enables the paused components but leaves the boss's shooter off.
		Assert.True(Mega.enabled && Find("Bullet").GetComponent<PlayerShot>().enabled && !Find("Boomer").GetComponent<EnemyShoot>().enabled);
		Frames(1);
		Assert.NotEqual(tortoise, Pos("Tortoise"));
		// Pressing Escape twice pauses and resumes again, with the same result.
		Hold(1, KeyCode.Escape);
		Hold(1, KeyCode.Escape);
		Assert.Equal((1f, false), (Time.timeScale, Find("Boomer").GetComponent<EnemyShoot>().enabled));

		// Exit loads MainMenu, restores time scale 1 and clears the GameState's currentState; 31
		// frames later the title shows, and Space goes straight to LevelSelect.
		Hold(1, KeyCode.Escape);
		Click(400, 375);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal((1f, ""), (Time.timeScale, Find("GameState").GetComponent<GameState>().currentState));
		Frames(31);
		Assert.True(Find("Title").renderer.enabled);
		Hold(1, KeyCode.Space);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
	}
}
