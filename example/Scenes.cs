/*
 * Build empties the engine's scene through PlayerLoop.Begin, using the level number paired with
 * the scene's name, and then creates that scene's objects through the helpers at the end (Obj,
 * Black, Sound, Prefab, Clip, Clips). Each script's public fields are wired the way the inspector
 * would set them. Building runs no script code. Scripts get Start only when Wait advances a frame
 * or Touch delivers a contact, since both go through PlayerLoop. The running scene is
 * PlayerLoop.objects: Begin empties it, and Prefab takes objects out of it.
 */
using UnityEngine;

/// <summary>
/// The host's part of the game: each scene built from the real classes as the scene file would
/// hold them (objects, components, tags and the inspector's values), contacts handed on as the
/// physics engine would, and frames of 0.02 s. Prefabs are kept out of the running scene.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Program reads this to list the scenes when a name is unknown. A name's position here picks
	/// its level in levels, so the two arrays must keep the same length and order.
	/// </summary>
	public static readonly string[] names = { "holodeck", "flatland", "cycle", "golem", "glass" };
	/// <summary>
	/// The level that Application.loadedLevel reports for each scene: glass, the fifth name, runs
	/// as level 8.
	/// </summary>
	static readonly int[] levels = { 0, 1, 4, 5, 8 };

	/// <summary>Starts play mode on the named scene; false when there is no such scene.</summary>
	public static bool Build(string name) {
		// Only a name listed in names gets past here, which is why the switch below can send every
		// remaining name to Glass.
		int index = System.Array.IndexOf(names, name);
		if (index < 0) {
			return false;
		}
		// Begin must come first: it empties PlayerLoop.objects, resets time and input, and sets
		// the level, so objects made before it would be lost.
		PlayerLoop.Begin(levels[index]);
		switch (name) {
			case "holodeck": Holodeck(); break;
			case "flatland": Flatland(); break;
			case "cycle": Cycle(); break;
			case "golem": Golem(); break;
			default: Glass(); break;
		}
		return true;
	}

	public static void Wait(float seconds) {
		// Seconds are rounded to whole frames: 1 s gives 50 frames. 0.01 s gives 0.5, which
		// Math.Round takes to the even 0, so no frame runs. Zero or negative seconds run no frame
		// either.
		int frames = (int)System.Math.Round(seconds / 0.02f);
		// Stops early once a script has called Application.Quit, which sets quitting.
		for (int frame = 0; frame < frames && !PlayerLoop.quitting; frame++) {
			PlayerLoop.Frame(0.02f);
		}
	}

	/// <summary>
	/// Each of the two gets OnTriggerEnter, OnTriggerStay and OnCollisionEnter about the other, once
	/// the scripts not yet started have had their Start.
	/// </summary>
	public static void Touch(GameObject a, GameObject b) {
		// Without this, a script on either object that has not yet had a frame would receive the
		// contact before its Start.
		PlayerLoop.StartScripts();
		// First a hears about b, then b hears about a.
		foreach (GameObject[] pair in new[] { new[] { a, b }, new[] { b, a } }) {
			// A partner without a Collider gets one added here, and it stays on that object, so
			// later touches reuse it.
			Collider other = pair[1].GetComponent<Collider>() ?? pair[1].AddComponent<Collider>();
			pair[0].SendMessage("OnTriggerEnter", other);
			pair[0].SendMessage("OnTriggerStay", other);
			pair[0].SendMessage("OnCollisionEnter", new Collision(pair[1]));
		}
	}

	/// <summary>
	/// Only this scene's Black carries a Menu beside its GUIFade.
	/// </summary>
	static void Holodeck() {
		GameObject black = Black();
		black.AddComponent<Menu>();
		Obj("Player", 0f, 0f, 0f, "Player");
		GameObject interviewerWhole = Obj("interviewerWhole", 2f, 0f, 5f);
		interviewerWhole.AddComponent<Animator>();
		AudioDirectorHolodeck director = Obj("director", 0f, 0f, 0f).AddComponent<AudioDirectorHolodeck>();
		director.albert = Sound(Obj("albert", -2f, 0f, 5f), null);
		director.interviewer = Sound(Obj("interviewer", 2f, 0f, 5f), null);
		director.interviewerWhole = interviewerWhole;
		director.barrier = Obj("barrier", 0f, 0f, 8f);
		director.Black = black;
		director.sfxIntro = Clips("sfxIntro", 17);
		director.sfx1Out = Clips("sfx1Out", 5);
		director.sfx2Out = Clips("sfx2Out", 9);
		director.sfx3Out = Clips("sfx3Out", 18);
		GameObject[] controls = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// The three controls stand 10 apart on x at z 12. For example, i = 1 gives control02
			// at x 0, with memory2 tagged golem2 at the same spot and only Second true.
			controls[i] = Obj("control0" + (i + 1), -10f + 10f * i, 0f, 12f);
			controls[i].AddComponent<Animation>();
			Choice choice = controls[i].AddComponent<Choice>();
			choice.myParent = Obj("memory" + (i + 1), -10f + 10f * i, 0f, 12f, "golem" + (i + 1));
			choice.First = i == 0;
			choice.Second = i == 1;
			choice.Third = i == 2;
		}
		director.control01 = controls[0];
		director.control02 = controls[1];
		director.control03 = controls[2];
		Obj("teleport", 0f, 0f, 20f).AddComponent<Teleport>().Black = black;
	}

	static void Flatland() {
		GameObject black = Black();
		// The player's source plays step, and its Transform is the head handed to the character's
		// AstralCharacter.
		GameObject player = Sound(Obj("Player", 0f, 0f, -10f, "Player"), "step");
		player.AddComponent<Footsteps>();
		FlatlandAudioDirector director = Obj("director", 0f, 0f, 0f).AddComponent<FlatlandAudioDirector>();
		director.al1 = Sound(Obj("al1", 0f, 0f, 0f), "al1");
		director.al2 = Sound(Obj("al2", 0f, 0f, 0f), "al2");
		director.wiz = Sound(Obj("wiz", 0f, 0f, 0f), "wiz");
		director.zimm = Sound(Obj("zimm", 0f, 0f, 0f), "zimm");
		GameObject character = Sound(Obj("character", 5f, 0f, 5f), "greeting");
		character.AddComponent<Animator>();
		character.AddComponent<AstralCharacter>().PlayerHead = player.transform;
		// The music object's own source starts with track0, and its AudioTest gets a separate
		// array of eleven clips, track0 to track10.
		Sound(Obj("music", 0f, 0f, 0f), "track0").AddComponent<AudioTest>().soundClip = Clips("track", 11);
		GameObject gear = Obj("gear", 0f, 0f, 20f);
		gear.AddComponent<Animation>();
		gear.AddComponent<gearStatue>();
		FlowerCounter counter = Sound(Obj("counter", 0f, 0f, 15f), "collect").AddComponent<FlowerCounter>();
		counter.Black = black;
		counter.gear = gear;
		for (int i = 1; i <= 3; i++) {
			// Legos stand at x -5, 0 and 5, all tagged Lego.
			Obj("lego" + i, -10f + 5f * i, 0f, 10f, "Lego");
		}
		Obj("grass", 0f, 0f, -5f, "Grass");
	}

	static void Golem() {
		GameObject black = Black();
		Obj("Player", 0f, 0f, 0f, "Player");
		GameObject[] waypoints = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			// The waypoints zigzag: x alternates between 0 and 100 while z grows by 50 from 100,
			// so waypoint4 (i = 3) stands at x 100, z 250.
			waypoints[i] = Obj("waypoint" + (i + 1), 100f * (i % 2), 0f, 100f + 50f * i);
		}
		GunsRoses sword = Sound(Obj("sword", 0f, 1f, 0f), "slash").AddComponent<GunsRoses>();
		// golem1 is the only golem built with playerGrown false.
		sword.golem1 = Golem("golem1", 0f, 60f, false, waypoints);
		sword.golem2 = Golem("golem2", -100f, 0f, true, waypoints);
		sword.golem3 = Golem("golem3", 100f, 0f, true, waypoints);
		sword.Black = black;
		sword.winSound = Clip("win");
		for (int i = 1; i <= 3; i++) {
			Obj("leg" + i, 0f, 0f, 0f, "golemLeg" + i);
		}
		Disable4Quality detail = Obj("detail", 0f, 0f, 30f).AddComponent<Disable4Quality>();
		detail.enable3 = true;
		detail.enable4 = true;
		detail.enable5 = true;
	}

	/// <summary>
	/// An overload of the scene builder Golem(), chosen by its parameters. All three golems share
	/// the one waypoints array.
	/// </summary>
	static GameObject Golem(string name, float x, float z, bool playerGrown, GameObject[] waypoints) {
		GameObject golem = Obj(name, x, 0f, z);
		golem.AddComponent<Animator>();
		GolemScript script = golem.AddComponent<GolemScript>();
		script.location = waypoints;
		script.playerGrown = playerGrown;
		return golem;
	}

	static void Cycle() {
		GameObject black = Black();
		// Bikes, player and ramp stand at y 92.4, and the riders' head parts sit just above that.
		GameObject player = Sound(Obj("Player", 0f, 92.4f, 0f, "Player"), "engine");
		player.AddComponent<Animator>();
		CycleScript cycle = player.AddComponent<CycleScript>();
		cycle.steed = Sound(Obj("steed", 0f, 92.4f, 0f), null);
		cycle.steed.AddComponent<Animator>();
		cycle.bingo = Sound(Obj("bingo", 0f, 92.4f, 0f), null);
		cycle.bingo.AddComponent<Animator>();
		cycle.steedHelmet = Sound(Obj("steedHelmet", 0f, 93.4f, 0f), "helmet");
		cycle.steedHelmet.AddComponent<Renderer>();
		cycle.steedHead = Obj("steedHead", 0f, 93.6f, 0.5f).transform;
		cycle.steedEyes = Obj("steedEyes", 0f, 93.6f, 0.7f).transform;
		cycle.steedLEye = Obj("steedLEye", -0.1f, 93.6f, 0.7f).transform;
		cycle.steedForehead = Obj("steedForehead", 0f, 93.8f, 0.7f).transform;
		cycle.bingoHead = Obj("bingoHead", 0f, 93f, 1f).transform;
		cycle.bingoLEye = Obj("bingoLEye", -0.1f, 93f, 1.1f).transform;
		cycle.bingoREye = Obj("bingoREye", 0.1f, 93f, 1.1f).transform;
		cycle.steedTarget = Obj("steedTarget", 0f, 93.6f, 20f).transform;
		// CycleScript and EndCycle are handed the same GUITexture that Black() put on the Black
		// object.
		cycle.Black = black.GetComponent<GUITexture>();
		cycle.RedLeft = Obj("RedLeft", 0f, 0f, 0f).AddComponent<GUITexture>();
		cycle.RedRight = Obj("RedRight", 0f, 0f, 0f).AddComponent<GUITexture>();
		cycle.bingoSFX = Clips("bingo", 7);
		cycle.otherSFX = Clips("hurt", 1);
		Sound(Obj("ramp", 0f, 92.4f, 100f, "Ramp"), "ramp");
		Obj("finish", 0f, 92.4f, 3000f, "EndLevel").AddComponent<EndCycle>().Black = cycle.Black;
		// Prefabs are built with Obj and then taken out of PlayerLoop.objects. They get no Start
		// or Update, and Program's Named cannot find them. Components added after Prefab still
		// stay on the object.
		GameObject explosion = Prefab(Obj("explosion", 0f, 0f, 0f));
		explosion.AddComponent<Die>();
		GameObject impact = Prefab(Obj("impact", 0f, 0f, 0f));
		impact.AddComponent<Die>().howLong = 1f;
		// A live enemy bike in the scene, unlike the enemyBike prefab made below. Both share the
		// same explosion and impact prefabs.
		EnemyBike("enemy", 5f, 60f, explosion, impact);
		GameObject rocket = Prefab(Obj("rocket", 0f, 0f, 0f));
		rocket.AddComponent<Rocket>();
		ChopperScript chopper = Obj("chopper", 0f, 108f, 50f).AddComponent<ChopperScript>();
		chopper.Player = player;
		chopper.rocketPrefab = rocket;
		// EnemyBike builds this bike in the scene first, and Prefab then removes it.
		chopper.cyclePrefab = Prefab(EnemyBike("enemyBike", 0f, 0f, explosion, impact));
	}

	static GameObject EnemyBike(string name, float x, float z, GameObject explosion, GameObject impact) {
		GameObject bike = Sound(Obj(name, x, 92.4f, z, "Enemy"), null);
		bike.AddComponent<Animator>();
		EnemyCycleScript script = bike.AddComponent<EnemyCycleScript>();
		script.ExplodePrefab = explosion;
		script.ImpactPrefab = impact;
		// Each call makes a fresh array of three clips named enemySfx0 to enemySfx2.
		script.sfx = Clips("enemySfx", 3);
		return bike;
	}

	/// <summary>
	/// The run reaches the waypoints, the fall stays inside x -110.32..-59.81 and starts about 900 units up:
	/// too fast to survive without panes, slow enough with them.
	/// </summary>
	static void Glass() {
		GameObject black = Black();
		// The player starts at x -85 and y 1000, with the chair and waypoints lined up on the same
		// x.
		GameObject player = Sound(Obj("Player", -85f, 1000f, 0f, "Player"), null);
		player.AddComponent<Animator>();
		PlayerGlassScript glass = player.AddComponent<PlayerGlassScript>();
		glass.chair = Sound(Obj("chair", -85f, 1000f, -1f), "chair");
		glass.camerax = Sound(Obj("camerax", -85f, 1003f, 0f), "wind");
		glass.steedLEye = Obj("steedLEye", -85f, 1003f, 0f);
		glass.Black = black;
		glass.Waypoint1 = Obj("Waypoint1", -85f, 1000f, 3f);
		glass.Waypoint2 = Obj("Waypoint2", -85f, 1000f, 6f);
		glass.Waypoint3 = Obj("Waypoint3", -85f, 993f, 33f);
		glass.bingo = Sound(Obj("bingo", -85f, 1000f, 1f), null);
		glass.bingo.AddComponent<Animator>();
		glass.steedForehead = Obj("steedForehead", -85f, 1003.2f, 0.2f).transform;
		glass.bingoHead = Obj("bingoHead", -85f, 1002f, 1f).transform;
		glass.bingoLEye = Obj("bingoLEye", -85.1f, 1002f, 1.1f).transform;
		glass.bingoREye = Obj("bingoREye", -84.9f, 1002f, 1.1f).transform;
		glass.hitGround = Clip("hitGround");
		glass.hitGlass = Clip("hitGlass");
		glass.hitWood = Clip("hitWood");
		glass.hurtOne = Clip("hurtOne");
		glass.hurtTwo = Clip("hurtTwo");
		glass.bingoDead = Clip("bingoDead");
		glass.bingoHit = Clip("bingoHit");
		glass.bingoApplause = Clip("bingoApplause");
		for (int i = 1; i <= 4; i++) {
			// Panes hang at y 800, 600, 400 and 200 (1000 - 200i), all at z 33, the z of
			// Waypoint3. Each has a separate paneNGlass object that holds the Animation.
			glassScript pane = Sound(Obj("pane" + i, -85f, 1000f - 200f * i, 33f), "glassBreak").AddComponent<glassScript>();
			pane.actualGlass = Obj("pane" + i + "Glass", -85f, 1000f - 200f * i, 33f);
			pane.actualGlass.AddComponent<Animation>();
			pane.slowMe = true;
		}
	}

	/// <summary>
	/// Every scene object is made here. The tag defaults to Untagged when none is given.
	/// </summary>
	static GameObject Obj(string name, float x, float y, float z, string tag = "Untagged") {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Each scene builder calls this once, giving one Black whose GUIFade fades its GUITexture.
	/// </summary>
	static GameObject Black() {
		GameObject black = Obj("Black", 0f, 0f, 0f);
		black.AddComponent<GUITexture>();
		black.AddComponent<GUIFade>();
		return black;
	}

	/// <summary>Gives the object a sound source, with the clip that its Play() plays.</summary>
	static GameObject Sound(GameObject go, string clipName) {
		// A null name leaves the source with no clip, whose Play prints no clip. The object is
		// returned so the call can wrap Obj.
		go.AddComponent<AudioSource>().clip = clipName == null ? null : Clip(clipName);
		return go;
	}

	static GameObject Prefab(GameObject go) {
		// Only the running list changes; the object and its components are kept and returned.
		PlayerLoop.objects.Remove(go);
		return go;
	}

	static AudioClip Clip(string name) {
		// Each call makes a new clip carrying only a name, so two clips of the same name are still
		// different objects.
		return new AudioClip { name = name };
	}

	static AudioClip[] Clips(string name, int count) {
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) {
			// Names count from 0: Clips("sfxIntro", 17) gives sfxIntro0 to sfxIntro16.
			clips[i] = Clip(name + i);
		}
		return clips;
	}
}
