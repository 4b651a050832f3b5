/*
 * Example host: does the engine's part for the game's scripts on the stand-in in stubs/. It builds
 * each scene's objects in code, as the editor's scenes would hold them (art and sound are blank
 * placeholders), loads scene 0 and then runs frames and input from typed commands.
 */
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// A scene's index is its place in this list: mainMenu 0, playerSelect 1, gamePlay 2, gameOver
	/// 3 and credits 4. Application.loadedLevel and LoadLevel by number both go by it. The list is
	/// cleared first, so Register can run before every test without doubling it.
	/// </summary>
	public static void Register()
	{
		Screen.width = 800;
		Screen.height = 600;
		Engine.scenes.Clear();
		Engine.scenes.Add(("mainMenu", MainMenu));
		Engine.scenes.Add(("playerSelect", PlayerSelect));
		Engine.scenes.Add(("gamePlay", GamePlay));
		Engine.scenes.Add(("gameOver", () => Make("gameOver").AddComponent<gameOver>()));
		Engine.scenes.Add(("credits", () => Make("credits").AddComponent<credits>().background = Art("creditsBackground")));
	}

	/// <summary>
	/// The object is linked to its parent first, so later moves of the parent carry it along. It
	/// then lands at the parent's position, or at the origin, plus the offset: the player at z 1.29
	/// with an offset of -0.7 puts rareTyre at z 0.59. An inactive parent also hides the child,
	/// because activeInHierarchy checks the whole chain.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject(name) { activeSelf = active };
		if (parent != null) { g.transform.parent = parent.transform; g.transform.position = parent.transform.position; }
		g.transform.Translate(new Vector3(x, y, z));
		return g;
	}

	static Texture Art(string name) { return new Texture { name = name }; }
	static AudioClip Sound(string name) { return new AudioClip { name = name }; }
	/// <summary>
	/// Names are numbered from 0, so Arts("gem", 4) gives gem0 to gem3.
	/// </summary>
	static Texture[] Arts(string name, int count) { return Enumerable.Range(0, count).Select(i => Art(name + i)).ToArray(); }

	/// <summary>
	/// Sizes are full widths, not half widths. Two boxes touch when, on every axis, twice the
	/// distance between their centres is below the sum of their sizes.
	/// </summary>
	static Collider Box(GameObject g, float x, float y, float z, bool trigger = false)
	{
		Collider c = g.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return c;
	}

	static rampDownParticle Particles(string name)
	{
		// Starts inactive, so its component gets no messages until the object is switched on.
		rampDownParticle particles = Make(name, active: false).AddComponent<rampDownParticle>();
		particles.delayTime = 0.5f;
		particles.delayPlusTime = 0.5f;
		return particles;
	}

	static void MainMenu()
	{
		GameObject audio = Make("AudioPlayer");
		audio.AddComponent<AudioSource>();
		audio.AddComponent<MySingleton>();
		AudioPlayer player = audio.AddComponent<AudioPlayer>();
		player.muteTexture = Art("mute");
		player.unmuteTexture = Art("unmute");
		player.buttonSound = Sound("button");
		player.playerO = audio;
		mainMenu menu = Make("menu").AddComponent<mainMenu>();
		menu.background = Art("menuBackground");
		menu.pleaseWait = new GUIStyle();
		// This is the mark destroyObjects uses in scene 0. The backdrop car at z 31 is past it and
		// goes in the first LateUpdate; the car at z 30 is not past it and stays.
		Make("DestoryPos", 0, 0, 30);
		Make("backdropCar", 0, 0, 30).AddComponent<destroyObjects>();
		Make("backdropCar", 0, 0, 31).AddComponent<destroyObjects>();
	}

	static void PlayerSelect()
	{
		GameObject players = Make("Players");
		Make("bike1", 0, 0, 0, players);
		// The second bike sits 13 units to the right, the distance the row slides to show it.
		Make("bike2", 13, 0, 0, players);
		Make("select").AddComponent<playerSelect>().isButtons = true;
	}

	static void GamePlay()
	{
		GameObject player = Make("player", 0, 0, 1.29f);
		player.tag = "Player";
		AudioSource engine = player.AddComponent<AudioSource>();
		engine.clip = Sound("engine");
		engine.loop = true;
		Player rider = player.AddComponent<Player>();
		rider.gearsValue = new float[] { 1, 1.1f, 1.2f, 1.3f };
		rider.rareTyre = Make("rareTyre", 0, 0, -0.7f, player);
		rider.rockets = Make("rockets", 0, 0, -1, player, false);
		rider.shield = Make("shield", 0, 0, 0, player, false);
		rider.body = Make("body", 0, 0.5f, 0, player);
		rider.normalSpeed = engine.clip;
		rider.crash = Sound("crash");
		rider.bodyIns = Make("ragdoll", active: false);
		rider.bodyIns.AddComponent<Rigidbody>();
		rider.bodyIns.AddComponent<body>();
		Box(rider.bodyIns, 1, 1, 1);
		rider.fireExp = Particles("fire").gameObject;
		Box(player, 1, 1, 1);
		// A child of the player, so every move of the player carries the camera along, 2 above and
		// 4 behind it. Outside scene 0, destroyObjects measures from this object.
		GameObject camera = Make("Main Camera", 0, 2, -4, player);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		Make("SpeedoMeter").AddComponent<speedo>();

		GameObject fader = Make("fader");
		fader.AddComponent<GUITexture>();
		GameObject manager = Make("A_Manager");
		GM gm = manager.AddComponent<GM>();
		gm.fader = fader;
		gm.fireworks = Particles("fireworks").gameObject;
		gm.gemsSound = Sound("gem");
		gm.gemsGUI = manager.AddComponent<CountingGUI>();
		gm.gemsGUI.textures = Arts("gem", 4);
		gm.scoreGUI = manager.AddComponent<CountingGUI>();
		gm.scoreGUI.textures = Arts("score", 2);
		gm.scoreGUI.isAinmate = false;
		gm.scoreGUI.Positions = CountingGUI.positions.TopLeft;

		GameObject bar = Make("ProgressBar");
		ProgressBarCoins progress = bar.AddComponent<ProgressBarCoins>();
		progress.emptyProgress = Make("emptyProgress", 0, 0, 0, bar).AddComponent<GUITexture>();
		progress.fillProgress = Make("fillProgress", 0, 0, 0, bar).AddComponent<GUITexture>();
		progress.EmptyProgressPosition = new Rect(0, 0, 100, 20);
		progress.FullProgressPosition = new Rect(0, 0, 0, 20);
		progress.perCoinNumber = 25;
		progress.fullAnimation = Make("fullAnimation", active: false);

		GameObject countdown = Make("countdown");
		countdown.AddComponent<oneTwoThree>().guiT = countdown.AddComponent<GUIText>();

		playerSwitcher skins = Make("skins").AddComponent<playerSwitcher>();
		skins.bikeMaterial = new Material { name = "bike" };
		skins.bodyMaterial = new Material { name = "rider" };
		skins.halmetMaterial = new Material { name = "helmet" };
		skins.bikeTextures = Arts("bike", 3);
		skins.bodyTextures = Arts("rider", 3);
		skins.halmetTextures = Arts("helmet", 3);

		GameObject road = Make("road", 0, -0.5f);
		// The road's box reaches 1 unit above its centre at y -0.5, so it overlaps the ragdoll at
		// y 0.5: twice the gap of 1 is 2, which is under the summed height of 3.
		Box(road, 20, 2, 100000);
		road.AddComponent<Renderer>().material = new Material { name = "road" };
		road.AddComponent<offsetChanger>();

		levelGenerator track = player.AddComponent<levelGenerator>();
		track.snow = Make("snow", active: false);
		track.rain = Make("rain", active: false);
		track.levels = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			// Only segments 0 and 1 start active. Every segment but 0 gets two triggers, at 10 and
			// at 180 along it.
			GameObject level = track.levels[i] = Make("level" + i, active: i < 2);
			if (i == 0)
				continue;
			Box(Make("deActiveTrigger", 0, 0, 10, level), 20, 10, 1, true);
			Box(Make("activeTrigger", 0, 0, 180, level), 20, 10, 1, true);
		}
		foreach (float z in new float[] { 20, 100 })
		{
			// Two coins on segment 1, at z 20 and z 100. Each spins at 90 degrees a second and is
			// removed once it falls behind the camera.
			GameObject coin = Make("coin", 0, 0, z, track.levels[1]);
			coin.AddComponent<collectCoin>();
			coin.AddComponent<objectsRotation>().speed = 90;
			coin.AddComponent<destroyObjects>();
		}
		GameObject car = Make("car", 0, 0, 60, track.levels[1]);
		car.tag = "traffic";
		Box(car, 2, 2, 4);
		car.AddComponent<destroyObjects>();
	}

	/// <summary>
	/// Prints the GUI calls of the last frame, then each active object with its position, its
	/// angles and any text, texture inset or alpha.
	/// </summary>
	static void Show()
	{
		foreach (string line in Engine.drawn)
			Console.WriteLine(line);
		foreach (GameObject g in Engine.objects.Where(o => o.activeInHierarchy))
		{
			GUIText text = g.GetComponent<GUIText>();
			GUITexture texture = g.GetComponent<GUITexture>();
			Console.WriteLine(g.name + " " + g.transform.position + " " + g.transform.eulerAngles
				+ (text ? " text \"" + text.text + "\"" : "")
				+ (texture ? " inset " + texture.pixelInset + " alpha " + texture.color.a.ToString("0.##") : ""));
		}
	}

	static void Main()
	{
		Register();
		Engine.Load("mainMenu");
		string line;
		// Stops at end of input, or once the game has called Application.Quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A missing word, an unparsable number or an unknown key or platform name throws here.
			// The message is printed and the loop goes on.
			try
			{
				switch (w.Length == 0 ? "" : w[0])
				{
					case "": break;
					case "load": Engine.Load(w[1]); break;
					// Stops early if the game quits.
					case "frames": for (int i = int.Parse(w[1]); i > 0 && !Engine.quit; i--) Engine.Frame(); break;
					// A click lasts for one frame only, because Frame clears it at its end.
					case "click": Engine.click = new Vector2(float.Parse(w[1]), float.Parse(w[2])); break;
					// Marks a key as released for the next frame only, which is what GetKeyUp
					// reads. hold and release change what GetKey sees until they are used again.
					case "key": Input.released.Add(Enum.Parse<KeyCode>(w[1])); break;
					case "hold": Input.held.Add(Enum.Parse<KeyCode>(w[1])); break;
					case "release": Input.held.Remove(Enum.Parse<KeyCode>(w[1])); break;
					case "axis": Input.axes[w[1]] = float.Parse(w[2]); break;
					case "touch": Input.touchCount = int.Parse(w[1]); break;
					case "tilt": Input.acceleration = new Vector3(float.Parse(w[1]), 0, 0); break;
					case "platform": Application.platform = Enum.Parse<RuntimePlatform>(w[1]); break;
					// Find gives null for a missing or inactive object, and the exception that
					// follows is printed like any other.
					case "send": GameObject.Find(w[1]).SendMessage(w[2]); break;
					case "show": Show(); break;
					case "prefs": foreach (var p in PlayerPrefs.values) Console.WriteLine(p.Key + " = " + p.Value); break;
					default: Console.WriteLine("unknown command: " + w[0]); break;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}
	}
}
