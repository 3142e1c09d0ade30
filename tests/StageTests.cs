/*
 * Drives the menu and stage scenes through simulated keys, mouse positions and frame steps from
 * the static Game helpers, then asserts on positions, colours, flags, loaded scene names and the
 * text collected in Output. Each test starts from Menu or Stage, and every expected value is tied
 * to the exact frame counts passed between calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class StageTests
{
	[Fact]
	public void J3_pointer_greys_a_tile_and_a_click_on_Boomer_flashes_and_loads_the_stage()
	{
		Menu();
		Hold(1, KeyCode.Space);
		Material boomer = Find("Boomer").renderer.material, other = Find("Tile").renderer.material;
		Engine.SetMouse(580, 300);
		Frames(1);
		Assert.Equal(Color.grey, other.color);
		Click(580, 300);
		Frames(30);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		// Moving the pointer off the tile must return it to white, so the grey colour only lasts
		// while the pointer is over it.
		Engine.SetMouse(700, 100);
		Frames(1);
		Assert.Equal(Color.white, other.color);

		Click(400, 300);
		Assert.Contains("audio: megaman_enterstage", Output);
		Assert.Equal(Color.green, boomer.color);
		// The green flash lasts a single frame, and the load comes later: 1 + 18 frames still show
		// LevelSelect, and the scene changes on the 20th frame after the click.
		Frames(1);
		Assert.Equal(Color.white, boomer.color);
		Frames(18);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Frames(1);
		Assert.Equal("boomer_kuwanger", Application.loadedLevelName);
	}

	[Fact]
	public void J4_run_turn_wall_jump_land_and_P()
	{
		Stage();
		Frames(1);
		Hold(60, KeyCode.D);
		Assert.Equal(3f, Pos("MegaMan").x, 3);
		Assert.True(Find("MegaMan").transform.localScale.x < 0);
		Hold(1, KeyCode.A);
		Frames(1);
		Assert.True(Find("MegaMan").transform.localScale.x > 0);
		Hold(200, KeyCode.A);
		Assert.Equal(-2.5f, Pos("MegaMan").x, 1);

		// Split yields one more piece than there are matches, so comparing this count after the
		// fall detects exactly one new landing sound.
		int landings = Output.Split("audio: megaman_landing").Length;
		Engine.SetKey(KeyCode.Space, true);
		Frames(1);
		Assert.Equal(0.925f, Pos("MegaMan").y, 2);
		Frames(1);
		// On the second held frame the height rises by 0.361 from 0.925, with a tolerance of 0.01.
		Assert.Equal(0.925f + 0.361f, Pos("MegaMan").y, 0.01);
		Engine.SetKey(KeyCode.Space, false);
		Frames(1);
		// Space is pressed again while still in the air, and isJumping must stay false, so a
		// second jump does not start mid-air.
		Hold(1, KeyCode.Space);
		Assert.False(Mega.isJumping);
		Frames(60);
		Assert.Equal(0.5f, Pos("MegaMan").y, 2);
		Assert.Equal(landings + 1, Output.Split("audio: megaman_landing").Length);

		Hold(1, KeyCode.P);
		Assert.Equal(Pos("bossLoc").x, Pos("MegaMan").x);
	}

	[Fact]
	public void J5_slide_goes_one_unit_the_facing_way_with_smoke_and_stops_at_a_wall()
	{
		Stage();
		Frames(1);
		Hold(1, KeyCode.S);
		Assert.True(Mega.isSliding);
		Assert.NotNull(Find("Fluffy Smoke(Clone)"));
		Frames(3);
		Assert.Equal(1.41f, Pos("MegaMan").x, 2);
		Assert.False(Mega.isSliding);

		Hold(200, KeyCode.A);
		Hold(1, KeyCode.S);
		Frames(1);
		Assert.Equal(-2.5f, Pos("MegaMan").x, 1);
		Assert.False(Mega.isSliding);
	}

	[Fact]
	public void J6_ladder_attaches_centred_climbs_holds_lets_go_and_gives_gravity_back_at_the_top()
	{
		Stage();
		Put("MegaMan", 11.5f, 0.5f);
		Frames(2);
		Hold(1, KeyCode.S);
		Assert.True(Mega.isAttachedToLadder);
		Assert.Equal(12f, Pos("MegaMan").x);
		Hold(50, KeyCode.W);
		Assert.Equal(2.5f, Pos("MegaMan").y, 1);
		Frames(30);
		Assert.Equal(2.5f, Pos("MegaMan").y, 1);
		Hold(1, KeyCode.Space);
		Assert.False(Mega.isAttachedToLadder);
		Frames(60);
		Assert.Equal(0.5f, Pos("MegaMan").y, 2);

		Hold(1, KeyCode.S);
		Engine.SetKey(KeyCode.W, true);
		// The 200-frame bound ends the loop even if the ladder never releases, and the assertions
		// after it then report the failure.
		for (int i = 0; i < 200 && Mega.isAttachedToLadder; i++) Frames(1);
		Engine.SetKey(KeyCode.W, false);
		Assert.True(Pos("MegaMan").y > 5.5f);
		// After leaving the ladder at the top, constraints must be None again, and the 90 frames
		// that follow check that the fall ends at 0.5.
		Assert.Equal(RigidbodyConstraints.None, Find("MegaMan").rigidbody.constraints);
		Frames(90);
		Assert.Equal(0.5f, Pos("MegaMan").y, 2);
	}

	[Fact]
	public void Ground_ray_counts_only_Solid()
	{
		Stage();
		Frames(1);
		Assert.True(Mega.isGrounded);
		Put("MegaMan", 36, 1.5f);
		Frames(1);
		Assert.False(Mega.isGrounded);
	}

	[Fact]
	public void J22_camera_follows_never_scrolls_left_of_its_start_and_obeys_a_switch()
	{
		Stage();
		Frames(1);
		Hold(60, KeyCode.D);
		Assert.Equal(Pos("MegaMan").x, Pos("Main Camera").x, 0.06);
		Hold(5, KeyCode.Space);
		Assert.Equal(Pos("MegaMan").y, Pos("Main Camera").y, 0.4);
		Hold(200, KeyCode.A);
		Assert.InRange(Pos("Main Camera").x, 0f, 0.06f);

		Put("MegaMan", 20, 0.5f);
		Frames(60);
		Hold(5, KeyCode.Space);
		Assert.Equal(20f, Pos("Main Camera").x, 1);
		Assert.Equal(0.5f, Pos("Main Camera").y, 1);
		Assert.True(Pos("MegaMan").y > 1);
	}

	[Fact]
	public void J23_drifting_camera_moves_toward_an_unseen_target_and_labels_what_is_visible()
	{
		Stage();
		GameObject cam = Find("Main Camera");
		cam.GetComponent<CameraFollow>().enabled = false;
		CameraCool cool = cam.AddComponent<CameraCool>();
		Frames(1);
		Assert.Contains("Megaman isVisible : True", Engine.GuiList);
		cool.ChangeTarget(Find("Ledge"));
		Frames(10);
		Assert.Equal(1.0f, cam.transform.position.y, 3);
		Assert.Contains("Target isVisible : False", Engine.GuiList);
		cool.vertical = false;
		Frames(200);
		// Expected x is 15 - 4000 / 600f, about 8.333. The 4000 is integer arithmetic and only the
		// division is float.
		Assert.Equal(15 - 5 * 800 / 600f, cam.transform.position.x, 0.05);
		Assert.Contains("Target isVisible : True", Engine.GuiList);
	}

	[Fact]
	public void J24_zone_moves_the_camera_by_its_movement_a_tenth_a_frame()
	{
		Stage();
		Put("MegaMan", 21, 0.5f);
		Frames(2);
		Hold(20, KeyCode.D);
		Frames(1);
		float y = Pos("Main Camera").y;
		Frames(10);
		// Ten frames raise the camera by exactly 1, which is 0.1 per frame.
		Assert.Equal(y + 1, Pos("Main Camera").y, 0.01);
		Frames(30);
		Assert.Equal(3.5f, Pos("Main Camera").y, 0.1);
	}

	[Fact]
	public void J25_J26_follower_keeps_to_the_player_and_the_pit_destroys_it()
	{
		Stage();
		Frames(1);
		Hold(10, KeyCode.D);
		Assert.Equal(Pos("MegaMan"), Pos("followmega"));
		Put("MegaMan", 31, 0.5f);
		Frames(90);
		// Find returning null after the pit shows the player object was destroyed, not merely
		// moved.
		Assert.Null(Find("MegaMan"));
	}

	[Fact]
	public void J27_platform_lets_things_through_over_the_Sphere_and_is_solid_again_after_the_player_leaves()
	{
		Stage();
		Collider platform = Find("OneWayPlatform").collider;
		Frames(1);
		Assert.True(platform.isTrigger);
		Put("MegaMan", 36, 3.5f);
		Frames(40);
		Assert.True(Pos("MegaMan").y < 2);
		Assert.False(platform.isTrigger);
		// The velocity is zeroed so speed from the first drop does not carry into the second
		// placement, which must come to rest on the now-solid platform at 3.5.
		Find("MegaMan").rigidbody.velocity = Vector3.zero;
		Put("MegaMan", 36, 3.5f);
		Frames(10);
		Assert.Equal(3.5f, Pos("MegaMan").y, 2);
	}
}
