// The host's part, not the engine: the three scenes built as objects, with the names, tags, components and
// inspector values the scripts expect.
using UnityEngine;

public static class Scenes
{
	public static void Install() => Engine.SceneBuilder = Build;

	public static void Build(string level)
	{
		switch (level)
		{
			case "MainMenu": MainMenu(); break;
			case "LevelSelect": LevelSelect(); break;
			case "boomer_kuwanger": Stage(); break;
		}
	}

	/// <summary>An object at (x, y) with a w x h box; drawn unless render is false.</summary>
	static GameObject Make(string name, float x, float y, float w = 1, float h = 1, string tag = "Untagged", bool trigger = false, bool render = true, bool box = true)
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y, 0);
		if (render) go.AddComponent<MeshRenderer>();
		if (box)
		{
			BoxCollider c = go.AddComponent<BoxCollider>();
			c.size = new Vector3(w, h, 1);
			c.isTrigger = trigger;
		}
		return go;
	}

	static GameObject MainCamera(float x, float y)
	{
		GameObject cam = Make("Main Camera", x, y, tag: "MainCamera", render: false, box: false);
		cam.transform.position = new Vector3(x, y, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		return cam;
	}

	static void MainMenu()
	{
		MainCamera(0, 0);
		Make("Title", 0, 3, box: false).AddComponent<MainBlink>();
		GameObject cursor = Make("MegaCursor", -12, 3, box: false);
		cursor.AddComponent<MegaCursor>();
		cursor.AddComponent<MegaManAnimations>();
	}

	/// <summary>The Boomer tile is under pixel (400, 300), the other tile under (580, 300).</summary>
	static void LevelSelect()
	{
		MainCamera(0, 0);
		Make("Boomer", 0, 0, 2, 2).AddComponent<LevelSelect>();
		Make("Tile", 3, 0, 2, 2).AddComponent<LevelSelect>();
	}

	/// <summary>
	/// Floor top at y 0: a wall at the left, a ladder to a ledge, a camera switch and zone, a pit, a one-way
	/// platform with the "Sphere" passing under it, five enemies from x 50, and the boss room from x 205.
	/// </summary>
	static void Stage()
	{
		MainCamera(0, 0.5f).AddComponent<CameraFollow>();

		GameObject mega = Make("MegaMan", 0, 0.5f, tag: "Player");
		mega.AddComponent<Rigidbody>();
		mega.AddComponent<AudioSource>();
		mega.AddComponent<AudioListener>();
		MegaManController controller = mega.AddComponent<MegaManController>();
		controller.rate = 0.15f;
		controller.shootOffset = new Vector3(0.6f, 0, 0);
		mega.AddComponent<MegaManAnimations>();
		Make("MegaHealth", -5, 3, box: false).AddComponent<MegaManHealth>();
		Make("MegaLivesAmount", -5, 2, render: false, box: false).AddComponent<TextMesh>();
		Make("followmega", 0, 0, render: false, box: false).AddComponent<followmega>();

		Make("Floor", 13, -0.5f, 34, 1, "Solid");
		Make("Floor", 128.5f, -0.5f, 193, 1, "Solid");
		Make("Wall", -3.5f, 2, 1, 4, "Solid");
		Make("Ladder", 12, 2.5f, 1, 5, "Ladder", true);
		Make("Ledge", 15, 4.5f, 4, 1, "Solid");
		Make("CameraSwitch", 20, 2, 1, 6, trigger: true, render: false).AddComponent<CameraSwitch>().horizontal = true;
		MoveCamera zone = Make("MoveCamera", 23, 2, 1, 6, trigger: true, render: false).AddComponent<MoveCamera>();
		zone.yMovement = 3;
		Make("DeathPanel", 31, -4, 2, 1, trigger: true, render: false).AddComponent<DeathPanel>();
		Make("OneWayPlatform", 36, 2.75f, 2, 0.5f, "Solid").AddComponent<OneWayPlatform>();
		Make("Sphere", 36, 0.5f, trigger: true).AddComponent<HorizontalMovement>();

		GameObject tortoise = Enemy("Tortoise", 50, 0.5f, false, 5);
		EnemyMoveHorizontal walk = tortoise.AddComponent<EnemyMoveHorizontal>();
		walk.speed = 0.02f;
		walk.distance = 2;
		tortoise.AddComponent<MegaTortoiseAnimations>();
		GameObject faller = Enemy("SineFaller", 60, 2, false, 5);
		MoveZigZag zigzag = faller.AddComponent<MoveZigZag>();
		zigzag.speed = 0.03f;
		zigzag.vDistance = 1;
		zigzag.hDistance = 2;
		faller.AddComponent<SineFallerAnimations>();
		VerticalMovement lift = Enemy("Flier", 70, 2, false, 5).AddComponent<VerticalMovement>();
		lift.speed = 0.02f;
		lift.distance = 1;
		EnemyPatrol patrol = Enemy("Patroller", 80, 0.5f, false, 5).AddComponent<EnemyPatrol>();
		patrol.patrolSpeed = 0.05f;
		patrol.patrolWait = 1;
		patrol.patrolDistance = 3;
		patrol.patrolDirection = new Vector3(1, 0, 0);
		GameObject turret = Enemy("WallTurret", 90, 1.5f, true, 6);
		VerticalMovement slide = turret.AddComponent<VerticalMovement>();
		slide.speed = 0.01f;
		slide.distance = 1;
		turret.AddComponent<WallTurretAnimations>();

		Make("AtBoss", 205, 2, 1, 6, "AtBoss", true, false).AddComponent<AtBoss>();
		Make("bossLoc", 205, 0.5f, render: false, box: false);
		GameObject boomer = Enemy("Boomer", 214, 0.5f, true, 10);
		boomer.renderer.enabled = false;
		boomer.GetComponent<Enemy>().health = 28;
		boomer.GetComponent<EnemyShoot>().enabled = false;
		boomer.GetComponent<EnemyShoot>().timer = 0.25f;
		boomer.AddComponent<BoomerAI>();
		boomer.AddComponent<BoomerAnimations>();
		GameObject bar = Make("boomerHealth", 200, 3, box: false);
		bar.renderer.enabled = false;
		bar.AddComponent<lifebarBoomerScript>();
		GameObject music = Make("bossmusic", 214, 0, render: false, box: false);
		music.AddComponent<AudioSource>().enabled = false;
		music.AddComponent<AudioListener>().enabled = false;
	}

	/// <summary>An Enemy-tagged enemy with Enemy and EnemyShoot: GameState's pause reads both from every one.</summary>
	static GameObject Enemy(string name, float x, float y, bool targeting, float atkDistance)
	{
		GameObject enemy = Make(name, x, y, tag: "Enemy", trigger: true);
		enemy.AddComponent<Enemy>().health = 3;
		EnemyShoot shoot = enemy.AddComponent<EnemyShoot>();
		shoot.targetMega = targeting;
		shoot.atkDistance = atkDistance;
		shoot.timer = 1;
		shoot.rate = 0.1f;
		shoot.direction = new Vector3(1, 0, 0);
		return enemy;
	}
}
