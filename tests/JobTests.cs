/*
 * One test for each of the game's jobs, then the rules they rest on, run through the game's own
 * scripts in the example's scenes: load a scene, give input, clicks and frames, and check what the
 * job must give. The engine keeps its state in statics, so the tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a new instance, so the constructor runs before every test and starts it from an
/// empty world.
/// </summary>
public class JobTests
{
	List<string> log = new List<string>();

	public JobTests()
	{
		Program.Register();
		// Reset kills every object and clears saved prefs, input and time, and it sets scene 0, so
		// no test sees another's state.
		Engine.Reset();
		// Log lines go into the list, which the tests read from its end with TakeLast.
		Engine.Log = log.Add;
		// A static of the menu script that Reset leaves alone. The menu starts the banner only
		// while it is false.
		mainMenu.adsStarted = false;
	}

	static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
	/// <summary>
	/// The click is seen only in the one frame run here.
	/// </summary>
	static void Click(float x, float y) { Engine.click = new Vector2(x, y); Engine.Frame(); }
	/// <summary>
	/// The key counts as released for GetKeyUp in this one frame.
	/// </summary>
	static void Key(KeyCode key) { Input.released.Add(key); Engine.Frame(); }
	/// <summary>
	/// Finds an active object by name; a missing one throws NullReferenceException.
	/// </summary>
	static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	static Player Rider { get { return Get<Player>("player"); } }
	static GM Manager { get { return Get<GM>("A_Manager"); } }
	static bool Drawn(string line) { return Engine.drawn.Contains(line); }

	// The menu first, as a player starts, so that the sound flag and the AudioPlayer are there.
	static void Open(string scene)
	{
		Engine.Load("mainMenu");
		Frames(1);
		Engine.Load(scene);
		Frames(1);
	}

	// The play scene, up to the countdown's GO!.
	static void Ride()
	{
		// Loops without limit if the countdown never reaches GO.
		Open("gamePlay");
		while (!oneTwoThree.isGo) Frames(1);
	}

	static void Crash()
	{
		Input.held.Add(KeyCode.UpArrow);
		// Holds the throttle for up to 600 frames, 10 seconds at normal time scale, until GM.dead
		// turns true.
		for (int i = 0; i < 600 && !GM.dead; i++) Frames(1);
		Assert.True(GM.dead);
	}

	[Fact]
	public void TitleMenuSetsUpAdsAndPlayLoadsBikeSelect()
	{
		Open("mainMenu");
		Assert.Equal(1, PlayerPrefs.GetInt("playerNum"));
		Assert.Equal("lock", PlayerPrefs.GetString("bike2"));
		Assert.Contains("ad banner YOUR_ADMOB_BANNER_UNIT_ID", log);
		Assert.Contains("ad interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID", log);
		Key(KeyCode.Escape);
		Assert.Equal(new[] { "sound button 1", "ad show exit interstitial" }, log.TakeLast(2));
		// (400, 300) lands inside the play button drawn at 325,225 with a size of 150 by 150.
		Click(400, 300);
		Assert.True(Drawn("Box 325,225,150,150 "));
		Assert.Equal(new[] { "sound button 1", "scene playerSelect" }, log.TakeLast(2));
	}

	[Fact]
	public void MenuAdButtonAndQuit()
	{
		Open("mainMenu");
		Click(400, 500);
		Assert.Equal(new[] { "ad show interstitial", "sound button 1", "sound button 1" }, log.TakeLast(3));
		Click(50, 50);
		Assert.True(Engine.quit);
		Assert.Contains("quit", log);
	}

	[Fact]
	public void FirstRunDefaultsOnlyWithoutGemsAndLaterVisitsShowAnInterstitial()
	{
		// A saved gems count marks a returning player. The menu leaves hScore and playerNum alone,
		// and with ads already started it shows an interstitial instead of a new banner.
		PlayerPrefs.SetInt("gems", 4);
		PlayerPrefs.SetInt("hScore", 70);
		mainMenu.adsStarted = true;
		Open("mainMenu");
		Assert.Equal(70, PlayerPrefs.GetInt("hScore"));
		Assert.False(PlayerPrefs.HasKey("playerNum"));
		Assert.Contains("ad show interstitial", log);
		Assert.DoesNotContain(log, l => l.StartsWith("ad banner"));
	}

	[Fact]
	public void SoundFlagIsRestoredFlippedAndSaved()
	{
		PlayerPrefs.SetInt("audioLis", 0);
		Open("mainMenu");
		AudioSource source = Get<AudioSource>("AudioPlayer");
		Assert.True(AudioListener.pause);
		Assert.Equal(0, source.volume);
		Assert.True(Drawn("Button 696,492,93,97 mute"));
		Get<AudioPlayer>("AudioPlayer").playSound("button");
		Assert.DoesNotContain("sound button 1", log);
		// The mute button spans x 696 to 789 and y 492 to 589, so (700, 500) hits it. Turning the
		// sound on sets the volume to 0.3.
		Click(700, 500);
		Frames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("audioLis"));
		Assert.False(AudioListener.pause);
		Assert.Equal(0.3f, source.volume);
		Assert.True(Drawn("Button 696,492,93,97 unmute"));
		Click(700, 500);
		Assert.Equal(0, PlayerPrefs.GetInt("audioLis"));
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void OneAudioPlayerLivesAcrossSceneLoads()
	{
		Open("credits");
		// Loading the menu again builds a second AudioPlayer; after one frame, only one may be
		// left.
		Engine.Load("mainMenu");
		Frames(1);
		Assert.Single(Engine.objects, g => g.name == "AudioPlayer");
		Assert.True(PlayerPrefs.HasKey("audioLis"));
	}

	[Fact]
	public void BikeSelectSlidesTheRowAndRaceSavesTheChoice()
	{
		Open("playerSelect");
		Transform players = GameObject.Find("Players").transform;
		Click(740, 300);
		// The slide takes about a second: after 30 frames the row is half way, at -6.5, and by 61
		// frames it has reached -13.
		Frames(30);
		Assert.Equal(-6.5f, players.position.x, 0.3f);
		Frames(31);
		Assert.Equal(-13, players.position.x, 3);
		// The left button slides the row back to 0. The next two clicks pick bike 2 and start the
		// race, which stores playerNum 2.
		Click(60, 300);
		Frames(61);
		Assert.Equal(0, players.position.x, 3);
		Click(740, 300);
		Click(400, 520);
		Assert.Equal(2, PlayerPrefs.GetInt("playerNum"));
		Assert.Equal(new[] { "sound button 1", "scene gamePlay" }, log.TakeLast(2));
		Open("playerSelect");
		Key(KeyCode.Escape);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void BikeSkinTakesTheChosenTextures()
	{
		PlayerPrefs.SetInt("gems", 0);
		PlayerPrefs.SetInt("playerNum", 2);
		Open("gamePlay");
		playerSwitcher skins = Get<playerSwitcher>("skins");
		// playerNum 2 picks index 2 of each texture array, whose names run from 0 to 2.
		Assert.Equal(new[] { "bike2", "rider2", "helmet2" }, new[] { skins.bikeMaterial, skins.bodyMaterial, skins.halmetMaterial }.Select(m => m.mainTexture.name));
	}

	[Fact]
	public void CountdownShowsOneTwoThreeGoThenClears()
	{
		Open("gamePlay");
		GUIText text = Get<GUIText>("countdown");
		List<string> shown = new List<string> { text.text };
		for (int i = 0; i < 200; i++)
		{
			Frames(1);
			if (text.text != shown.Last()) shown.Add(text.text);
			// isGo must be true exactly while GO! or the cleared text shows.
			Assert.Equal(text.text == "GO!" || text.text == "", oneTwoThree.isGo);
		}
		Assert.Equal(new[] { "1", "2", "3", "GO!", "" }, shown);
		Assert.True(Rider.transform.position.z > 1.29f);
	}

	[Fact]
	public void KeyboardRidingShiftsGearsAndSteers()
	{
		Ride();
		Player rider = Rider;
		Input.held.Add(KeyCode.UpArrow);
		Input.axes["Horizontal"] = 1;
		for (int i = 0; i < 300; i++)
		{
			int gear = rider.gears;
			// The gear goes up in a frame exactly when this ratio, taken before the frame, is
			// above the value for the current gear.
			float pitch = rider.speedo / 15 / rider.gearFactor;
			Frames(1);
			if (gear < 5) Assert.Equal(pitch > rider.gearsValue[gear - 1], rider.gears == gear + 1);
		}
		Assert.Equal(5, rider.gears);
		Assert.Equal(15, rider.speed);
		Assert.True(rider.rockets.activeSelf);
		Assert.InRange(rider.speedo, 70, 100);
		Assert.Equal(-900, rider.rareTyre.transform.eulerAngles.z, 0.1f);
		Input.held.Clear();
		float x = rider.transform.position.x;
		Frames(300);
		Assert.Equal(new object[] { 10f, 1, 2f, 1f, false }, new object[] { rider.speed, rider.gears, rider.gearFactor, rider.GetComponent<AudioSource>().pitch, rider.rockets.activeSelf });
		Assert.Equal(15, rider.speedo, 0.1f);
		// Horizontal at 1 moves the rider 15 units toward negative x over these 300 frames (5
		// seconds) and tilts it to 10 degrees.
		Assert.Equal(x - 15, rider.transform.position.x, 0.1f);
		Assert.Equal(10, rider.transform.eulerAngles.z, 0.1f);
	}

	[Fact]
	public void TouchAndTiltRidingOnAndroid()
	{
		Application.platform = RuntimePlatform.Android;
		Ride();
		Player rider = Rider;
		// On Android, two touches act as the throttle and tilt steers: a tilt of 0.5 held for 120
		// frames moves the rider 4 to 5 units.
		Input.touchCount = 2;
		Frames(1);
		Assert.Equal(15, rider.speed);
		Assert.True(rider.rockets.activeSelf);
		Input.touchCount = 0;
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Frames(120);
		Assert.Equal(10, rider.speed);
		Assert.False(rider.rockets.activeSelf);
		Assert.InRange(rider.transform.position.x, 4, 5);
		Assert.Equal(-17.5f, rider.transform.eulerAngles.z, 0.5f);
	}

	[Fact]
	public void SpeedometerShowsThePlayersSpeed()
	{
		Ride();
		Input.held.Add(KeyCode.UpArrow);
		Frames(60);
		speedo meter = Get<speedo>("SpeedoMeter");
		Assert.InRange(meter.speed, 20, Rider.speedo);
		// Screen.height is 600, so the box's top is 600 - 60 = 540.
		Assert.True(Drawn("Box 10,540,100,50 " + Mathf.RoundToInt(meter.speed)));
	}

	[Fact]
	public void ScoreAndGemsAreDrawnWithAnAnimatedIcon()
	{
		PlayerPrefs.SetInt("gems", 3);
		Ride();
		Frames(100);
		// Score is the rounded distance from the start at z 1.29. At z 101.6 that distance is
		// 100.31, which rounds to 100.
		Assert.Equal(Mathf.RoundToInt(Rider.transform.position.z - 1.29f), Manager.score);
		Rider.transform.position = new Vector3(0, 0, 101.6f);
		Frames(1);
		Assert.Equal(100, Manager.score);
		Assert.True(Drawn("Box 730,140,60,30 3"));
		Assert.True(Drawn("Box 10,70,60,30 100"));
		HashSet<string> icons = new HashSet<string>();
		for (int i = 0; i < 48; i++)
		{
			Frames(1);
			// The icon index is floor(time * 5 mod 4). 48 frames add 0.8 seconds, so time * 5
			// grows by 4 and all four icons appear.
			string icon = "gem" + Mathf.FloorToInt(Time.time * 5f % 4);
			Assert.True(Drawn("Box 730,80,60,60 " + icon));
			Assert.True(Drawn("Box 10,10,60,60 score1"));
			icons.Add(icon);
		}
		Assert.Equal(4, icons.Count);
	}

	[Fact]
	public void CoinIsPickedUpOnceWithSoundFireworksAndProgress()
	{
		Ride();
		// A wide bar: one coin adds 250 pixels to the fill.
		Get<ProgressBarCoins>("ProgressBar").EmptyProgressPosition.width = 1000;
		GameObject coin = Engine.objects.Find(g => g.name == "coin");
		Input.held.Add(KeyCode.UpArrow);
		while (Manager.gems == 0) Frames(1);
		Assert.Contains("sound gem 1.1", log);
		Assert.NotNull(GameObject.Find("fireworks(Clone)"));
		Frames(30);
		Assert.Equal(1, Manager.gems);
		Assert.True(coin.transform.position.y > 0);
		Assert.InRange(Get<GUITexture>("fillProgress").pixelInset.width, 240, 250);
		// About a second after pickup, both the fireworks copy and the coin are gone.
		Frames(31);
		Assert.Null(GameObject.Find("fireworks(Clone)"));
		Assert.False(coin);
	}

	[Fact]
	public void GemPitchClimbsThenResetsAndAFullBarPlaysItsAnimation()
	{
		Ride();
		// Paused, so that the rider picks up no coin of the track.
		Key(KeyCode.Escape);
		// The gem pitch rises by 0.1 from 1.1 to 1.5, drops back to 1 on the sixth gem and then
		// climbs again.
		for (int i = 0; i < 7; i++) Manager.sendGem(new Vector3());
		Assert.Equal(new[] { "1.1", "1.2", "1.3", "1.4", "1.5", "1", "1.1" }, log.Where(l => l.StartsWith("sound gem")).Select(l => l.Substring(10)));
		Assert.Equal(7, Manager.gems);
		int frames = 0;
		while (GameObject.Find("fullAnimation(Clone)") == null && frames++ < 200) Frames(1);
		Assert.True(frames < 200);
		Assert.Equal(Camera.main.transform, GameObject.Find("fullAnimation(Clone)").transform.parent);
		Frames(120);
		Assert.Equal(0, Get<GUITexture>("fillProgress").pixelInset.width);
	}

	[Fact]
	public void CrashDropsTheRiderSavesAndLoadsGameOver()
	{
		Ride();
		float alpha = Get<GUITexture>("fader").color.a;
		Assert.InRange(alpha, 0.01f, 0.99f);
		Crash();
		Assert.Null(GameObject.Find("body"));
		Assert.NotNull(GameObject.Find("ragdoll(Clone)"));
		Assert.NotNull(GameObject.Find("fire(Clone)"));
		Assert.Equal("sound crash 1", log.Last());
		Assert.Equal(0.7f, Time.timeScale);
		int score = Manager.score;
		Assert.Equal(new[] { 1, score, score }, new[] { PlayerPrefs.GetInt("gems"), PlayerPrefs.GetInt("score"), PlayerPrefs.GetInt("hScore") });
		Frames(60);
		Assert.True(Get<GUITexture>("fader").color.a > alpha);
		int frames = 60;
		while (Application.loadedLevel == 2) { Frames(1); frames++; }
		// At time scale 0.7 a frame lasts 0.7/60 s. The 170 to 174 frames before gameOver (scene
		// 3) therefore come to about 2 seconds of game time: 172 × 0.7 / 60 ≈ 2.007.
		Assert.InRange(frames, 170, 174);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void ReviveBringsTheRiderBackWithAShield()
	{
		Ride();
		Crash();
		// The playerSaved message revives the rider: the body comes back, the shield goes on and
		// time returns to normal.
		GameObject.Find("player").SendMessage("playerSaved");
		Assert.False(GM.dead);
		Assert.True(Rider.body.activeSelf);
		Assert.True(Rider.shield.activeSelf);
		Assert.Equal(1, Time.timeScale);
		float z = Rider.transform.position.z;
		Frames(60);
		Assert.StartsWith("sound engine", log.Last());
		Assert.True(Rider.transform.position.z > z + 5);
		Assert.True(Rider.shield.activeSelf);
	}

	[Fact]
	public void ShieldLastsThreeSeconds()
	{
		Ride();
		GameObject.Find("player").SendMessage("playerSaved");
		// Three seconds is 180 frames at 1/60 s each. The shield is still on after them and off
		// two frames later.
		Frames(180);
		Assert.True(Rider.shield.activeSelf);
		Frames(2);
		Assert.False(Rider.shield.activeSelf);
	}

	[Fact]
	public void PauseFreezesTheRunAndItsMenuSavesLikeACrash()
	{
		Ride();
		Frames(60);
		Key(KeyCode.Escape);
		int score = Manager.score;
		float z = Rider.transform.position.z;
		Frames(60);
		Assert.True(GM.pause);
		Assert.True(Rider.GetComponent<AudioSource>().mute);
		Assert.Equal(score, Manager.score);
		Assert.Equal(z, Rider.transform.position.z);
		Assert.True(Drawn("Button 275,250,250,50 Resume"));
		Key(KeyCode.Escape);
		Frames(1);
		Assert.False(GM.pause);
		Assert.False(Rider.GetComponent<AudioSource>().mute);
		// In the pause menu, (400, 275) resumes. (400, 330) restarts and saves the score and high
		// score. (400, 385) goes to the menu and saves the score but keeps a higher high score.
		Key(KeyCode.Escape);
		Click(400, 275);
		Assert.False(GM.pause);
		Key(KeyCode.Escape);
		score = Manager.score;
		Click(400, 330);
		Assert.Equal("scene gamePlay", log.Last());
		Assert.Equal(new[] { score, score }, new[] { PlayerPrefs.GetInt("score"), PlayerPrefs.GetInt("hScore") });
		Frames(200);
		PlayerPrefs.SetInt("hScore", 1000);
		Key(KeyCode.Escape);
		score = Manager.score;
		Click(400, 385);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1000, PlayerPrefs.GetInt("hScore"));
		Assert.Equal(score, PlayerPrefs.GetInt("score"));
	}

	[Fact]
	public void TrackPlacesSegmentsInOrderAndHidesTheOneBehind()
	{
		Open("gamePlay");
		Transform rider = Rider.transform;
		GameObject[] levels = Rider.GetComponent<levelGenerator>().levels;
		int current = 1;
		// Puts the rider on a trigger of the current segment for one frame, then at x 50 for one
		// frame. Twice 50 is far beyond the summed width of 21, so the pair is marked apart and
		// the next trigger fires again.
		Action<string> pass = trigger =>
		{
			rider.position = Engine.objects.Find(g => g.name == trigger && g.transform.parent == levels[current].transform).transform.position;
			Frames(1);
			rider.position = new Vector3(50, 0, rider.position.z);
			Frames(1);
		};
		pass("deActiveTrigger");
		Assert.True(levels[1].activeSelf);
		// Segment 0 never comes back; after segment 5 the track wraps to segment 1.
		int[] order = { 2, 3, 4, 5, 1, 2 };
		for (int k = 0; k < order.Length; k++)
		{
			pass("activeTrigger");
			Assert.True(levels[order[k]].activeSelf);
			// Each newly placed segment lies 361.875 further along z than the one before.
			Assert.Equal(361.875f * (k + 1), levels[order[k]].transform.position.z);
			int behind = current;
			current = order[k];
			pass("deActiveTrigger");
			Assert.False(levels[behind].activeSelf);
		}
	}

	[Fact]
	public void SnowOnSegmentsTwoAndThreeRainAfterItsDelayOnFourAndFive()
	{
		Open("gamePlay");
		levelGenerator track = Rider.GetComponent<levelGenerator>();
		track.levels[3].SetActive(true);
		Frames(1);
		Assert.True(track.snow.activeSelf);
		track.levels[3].SetActive(false);
		track.levels[5].SetActive(true);
		// Rain waits out its delay of about 4 seconds: it is not on after 238 frames and is on
		// after 242.
		Frames(238);
		Assert.False(track.snow.activeSelf);
		Assert.False(track.rain.activeSelf);
		Frames(4);
		Assert.True(track.rain.activeSelf);
		track.levels[5].SetActive(false);
		Frames(1);
		Assert.False(track.rain.activeSelf);
		Assert.Equal(4, track.snowDelay);
	}

	[Fact]
	public void GameOverShowsTheFiguresAndAnInterstitialEverySecondVisit()
	{
		// A static that counts visits. From 0, the first visit shows no interstitial and the
		// second one does.
		gameOver.adsFrequency = 0;
		PlayerPrefs.SetInt("gems", 2);
		PlayerPrefs.SetInt("score", 50);
		PlayerPrefs.SetInt("hScore", 80);
		Open("gameOver");
		Assert.True(Drawn("Box 300,90,200,500  Coins : 2"));
		Assert.True(Drawn("Box 300,130,200,500  Score : 50"));
		Assert.True(Drawn("Box 300,170,200,500  High Score : 80"));
		// (600, 470) restarts the race in scene 2, and (200, 470) goes back to the menu.
		Click(600, 470);
		Assert.Equal(2, Application.loadedLevel);
		Assert.DoesNotContain("ad show interstitial", log);
		Open("gameOver");
		Assert.Contains("ad show interstitial", log);
		Click(200, 470);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void CreditsBackButtonLoadsTheMenu()
	{
		Open("credits");
		Assert.True(Drawn("Texture 0,0,800,600 creditsBackground"));
		Click(400, 540);
		Assert.Equal(new[] { "sound button 1", "scene mainMenu" }, log.TakeLast(2));
	}

	[Fact]
	public void CleanUpPastTheMenuMarkAndBehindTheCamera()
	{
		Open("mainMenu");
		Assert.Equal(new[] { 30f }, Engine.objects.Where(g => g.name == "backdropCar").Select(g => g.transform.position.z));
		Open("gamePlay");
		List<GameObject> coins = Engine.objects.FindAll(g => g.name == "coin");
		// At y 5 the rider overlaps nothing. The camera sits 4 behind the rider, and a coin goes
		// once it is more than 3 behind the camera. With the rider at z 27 the mark is 20, so the
		// coin at 20 stays; at z 28 the mark is 21, so the coin goes.
		Rider.transform.position = new Vector3(0, 5, 27);
		Frames(1);
		Assert.True(coins[0]);
		Rider.transform.position = new Vector3(0, 5, 28);
		Frames(1);
		Assert.False(coins[0]);
		Assert.True(coins[1]);
	}

	[Fact]
	public void ParticlesRampDownAfterTheirDelay()
	{
		Open("gamePlay");
		rampDownParticle fire = Rider.fireExp.GetComponent<rampDownParticle>();
		Rider.fireExp.SetActive(true);
		// With 0.5 + 0.5 seconds of delay the value holds at 1 for 60 frames. It has fallen to 0.5
		// by 90 frames and to 0 by 130.
		Frames(59);
		Assert.Equal(1, fire.rampDownTime);
		Frames(31);
		Assert.Equal(0.5f, fire.rampDownTime, 0.02f);
		Frames(40);
		Assert.Equal(0, fire.rampDownTime);
	}

	[Fact]
	public void CoinsSpinAndTheRoadScrolls()
	{
		Open("gamePlay");
		Transform coin = GameObject.Find("coin").transform;
		float y = coin.eulerAngles.y;
		Frames(60);
		// At 90 degrees a second the coin has turned 90 degrees after 60 frames. The road's
		// texture offset moves at half the elapsed time.
		Assert.Equal(y + 90, coin.eulerAngles.y, 0.1f);
		Assert.Equal(Time.time * 0.5f, Get<Renderer>("road").material.mainTextureOffset.x, 4);
	}

	[Fact]
	public void RagdollGravityGoesOffOnTheRoad()
	{
		Open("gamePlay");
		GameObject ragdoll = Rider.bodyIns;
		ragdoll.transform.position = new Vector3(0, 5, 0);
		ragdoll.SetActive(true);
		Frames(2);
		Assert.True(ragdoll.GetComponent<Rigidbody>().useGravity);
		// At y 5 the ragdoll is clear of the road. At y 0.5, twice the gap of 1 is 2, which is
		// under the summed height 1 + 2 = 3, so the two collide and gravity goes off.
		ragdoll.transform.position = new Vector3(0, 0.5f, 0);
		Frames(1);
		Assert.False(ragdoll.GetComponent<Rigidbody>().useGravity);
	}
}
