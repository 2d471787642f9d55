/*
 * Each test loads a scene through Player.Load using Host's set-ups. It then drives the scene with
 * Host.Do commands or direct Player.Frame calls. Results are read back from components,
 * PlayerPrefs, GUI.labels and Advertisement. Time.time only grows and is never reset, so timing
 * checks record a start and measure differences from it. The helpers Find, Text and Shown throw
 * when the named object or its component is absent.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What the game does, a test for each part, then the rules it rests on; scenes are set up by
/// example/'s Host and played through its commands. The engine's state is static: one test at a time.
/// </summary>
public class GameTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts with no best scores and a
	/// fresh set of scene set-ups.
	/// </summary>
	public GameTests(){
		PlayerPrefs.DeleteAll();
		Host.Register();
	}

	static GameObject Find(string name){
		return Host.Find(name);
	}

	/// <summary>
	/// Throws if no object has that name or the object has no Text, as with sprites.
	/// </summary>
	static string Text(string name){
		return Find(name).GetComponent<Text>().text;
	}

	/// <summary>
	/// Shown means the Renderer is enabled; label objects have no Renderer, so Shown fails on them.
	/// </summary>
	static bool Shown(string name){
		return Find(name).GetComponent<Renderer>().enabled;
	}

	static void Wait(double seconds){
		// Invariant formatting keeps the decimal point a dot, matching the invariant parse in
		// Host.Do, so Wait(1.5) sends "wait 1.5" under any culture.
		Host.Do(FormattableString.Invariant($"wait {seconds}"));
	}

	static void Near(float x, float y, Vector3 v){
		// Equal with precision 3 compares after rounding both values to three decimal places.
		Assert.Equal(x, v.x, 3);
		Assert.Equal(y, v.y, 3);
	}

	/// <summary>
	/// Wandering from a corner, t never leaves its bounds.
	/// </summary>
	static void StaysIn(Transform t, float minX, float maxX, float minY, float maxY){
		// Starting in the (maxX, minY) corner puts the object on two bounds at once; 1000 frames
		// at 0.02 s are 20 s of game time.
		t.position = new Vector3(maxX, minY, 0);
		for(int frame = 0; frame < 1000; frame++){
			Player.Frame();
			Assert.InRange(t.position.x, minX, maxX);
			Assert.InRange(t.position.y, minY, maxY);
		}
	}

	[Fact]
	public void MenuLoadsTheChosenGameOnTheFirstFrameWithNoAdAndEscapeQuits(){
		Player.Load("Main");
		// The menu's method asks for a load, and the load happens at the end of the single frame
		// that Do runs.
		Host.Do("click Menu creditsButton");
		Assert.Equal("Credits", Player.sceneName);

		Player.Load("Main");
		Host.Do("click Pub touchPub");
		Host.Do("click Menu hideButton");
		// An ad lasts 3 s of game time, about 150 frames, and the scene must stay Main throughout.
		while(Advertisement.isShowing){
			Assert.Equal("Main", Player.sceneName);
			Player.Frame();
		}
		// Once the ad has ended, one more frame is enough to load the chosen game.
		Player.Frame();
		Assert.Equal("HideAndSeek", Player.sceneName);

		Player.Load("Main");
		// Input.pressed lasts for the one frame Do runs, so the quit request must be seen in that
		// frame.
		Host.Do("key Escape");
		Assert.True(Application.quitAsked);
	}

	[Theory]
	[InlineData("Main", "LaserButton", "Laser")]
	[InlineData("Main", "CatchButton", "Catch")]
	[InlineData("Main", "HideSeekButton", "HideAndSeek")]
	[InlineData("Main", "CreaditsButton", "Credits")]
	[InlineData("Laser", "BackArrow", "Main")]
	[InlineData("Credits", "BackButton", "Main")]
	public void TapButtonLoadsItsScene(string scene, string button, string loaded){
		// Each row loads a scene, taps one button and expects the new scene after that tap's
		// single frame.
		Player.Load(scene);
		Host.Do("tap " + button);
		Assert.Equal(loaded, Player.sceneName);
	}

	[Fact]
	public void LaserDotStaysInItsBoundsAndATapOnItScoresFiveUntilItShowsAgain(){
		Player.Load("Laser");
		RedDot dot = Find("RedDot").GetComponent<RedDot>();
		StaysIn(dot.transform, dot.minX, dot.maxX, dot.minY, dot.maxY);

		Host.Do("tap RedDot");
		// Exactly one copy of the explosion prefab exists right after the hit; the prefab itself
		// is out of the scene and is never counted.
		Assert.False(Shown("RedDot"));
		Assert.Single(GameObject.FindGameObjectsWithTag("explosion"));
		Assert.Equal("Score: 5", Text("Score"));
		Assert.Equal("Best Score: 5", Text("Best"));
		Assert.Equal(5, PlayerPrefs.GetInt("BestLaser"));
		// A second tap while the dot is hidden must not add to the score.
		Host.Do("tap RedDot");
		Assert.Equal("Score: 5", Text("Score"));
		Wait(1.5);
		Assert.True(Shown("RedDot"));

		// PlayerPrefs survive Load, so Best still reads 5, while a tap scoring 5 again shows the
		// score restarted from 0.
		Player.Load("Laser");
		Assert.Equal("Best Score: 5", Text("Best"));
		Host.Do("tap RedDot");
		Assert.Equal("Score: 5", Text("Score"));
	}

	[Fact]
	public void WhaleLoopsItsWaypointsTurningTowardTheNextAndHidesWhenTapped(){
		Player.Load("Whale");
		Bird bird = Find("Bird").GetComponent<Bird>();
		// "esquerda" is set on reaching waypoint 4 (past index 3), cleared at 11, set again a loop on.
		int[] passed = { 3, 10, 3 };
		for(int i = 0; i < passed.Length; i++){
			// The loop waits for esquerda to be true on passes 0 and 2 and false on pass 1, with a
			// cap of 1000 frames (20 s).
			for(int frame = 0; bird.anim.GetBool("esquerda") != (i != 1); frame++){
				Assert.True(frame < 1000);
				Player.Frame();
			}
			// Waypoint 3 is near (0, 3) and waypoint 10 is near (2.5, -2.6); the whale must be
			// within 1.1 of the waypoint it just passed.
			Assert.True((bird.wayPoints[passed[i]].position - bird.transform.position).magnitude < 1.1f);
		}
		Wait(0.3);
		// Facing is the whale's rotated x axis. A dot product above 0.9 with the direction to
		// waypoint 4, near (-2.5, 2.6), means the two are within about 26 degrees of each other.
		Vector3 facing = bird.transform.rotation * new Vector3(1, 0, 0);
		Vector3 toward = (bird.wayPoints[4].position - bird.transform.position).normalized;
		Assert.True(facing.x * toward.x + facing.y * toward.y > 0.9f);

		Host.Do("tap Bird");
		// The fin and tail hide together with the body.
		Assert.False(Shown("Bird") || Shown("Fin") || Shown("Tail"));
		Assert.Equal("Score: 5", Text("Score"));
		Assert.Equal(5, PlayerPrefs.GetInt("BestWhale"));
		Wait(1.5);
		Assert.True(Shown("Bird") && Shown("Fin") && Shown("Tail"));
	}

	[Fact]
	public void CatchTargetWandersInItsBoundsScoresThroughCatchScoreAndComesBackAfterItsWait(){
		Player.Load("Catch");
		Catch target = Find("Catch1").GetComponent<Catch>();
		StaysIn(target.transform, target.minX, target.maxX, target.minY, target.maxY);

		// It counts its wait down to 1: it is back timeLimit - 1 seconds after each catch.
		for(int catches = 1; catches <= 2; catches++){
			Host.Do("tap Catch1");
			Assert.False(target.inGame || Shown("Catch1"));
			// A caught target is moved to the origin.
			Assert.Equal(0, target.transform.position.magnitude);
			Assert.Equal(5 * catches, PlayerPrefs.GetInt("CatchScore"));
			// With timeLimit 6, the wait of 4.8 s must find it still out, and 5.2 s must find it
			// back; this brackets the 5 s return.
			Wait(target.timeLimit - 1.2);
			Assert.False(target.inGame);
			Wait(0.4);
			Assert.True(target.inGame && Shown("Catch1"));
		}
		// CatchScore is shared by all targets, so two catches of Catch1 and one of Catch2 give 15.
		Host.Do("tap Catch2");
		Assert.Equal("Score: 15", Text("Score"));
		Assert.Equal(15, PlayerPrefs.GetInt("BestCatch"));
	}

	[Fact]
	public void CatchRoundBringsEveryTargetBackOnceFourSecondsAfterTheLastCatch(){
		Player.Load("Catch");
		string[] targets = { "Catch1", "Catch2", "Catch3" };
		foreach(string target in targets){
			Host.Do("tap " + target);
		}
		// A lone target would stay out for 5 s, so seeing all three back between 3.9 and 4.1 s
		// shows the round's own restart.
		Wait(3.9);
		Assert.DoesNotContain(targets, Shown);
		Wait(0.2);
		Assert.All(targets, target => Assert.True(Shown(target) && Find(target).GetComponent<Catch>().inGame));
		// The round's OnGUI draws these two upper-case labels, and its skin's text colour has a
		// green of 103/255.
		Assert.Equal(new[] { "SCORE: 15", "BEST SCORE: 15" }, GUI.labels);
		Assert.Equal(103 / 255f, GUI.skin.label.normal.textColor.g);

		// The round is over: a target caught now waits out its own time.
		Host.Do("tap Catch1");
		// After 1 s the target is still hidden, unlike the 4 s round restart, because it now waits
		// out its own time.
		Wait(1);
		Assert.False(Shown("Catch1"));
	}

	[Fact]
	public void HideAndSeekFlipsOneAnimalEveryFewSecondsAndATapOnAShownOneScores(){
		Player.Load("HideAndSeek");
		string[] animals = { "mouse", "bug", "bird" };
		// After the first frame exactly one animal shows, with its sound playing.
		Player.Frame();
		float flipped = Time.time;
		string shown = animals.Single(Shown);
		Assert.True(Find(shown).GetComponent<AudioSource>().isPlaying);
		// Tapping an animal that is not shown scores nothing.
		Host.Do("tap " + animals.First(a => a != shown));
		Assert.Equal("Score: 0", Text("Score"));
		Host.Do("tap " + shown);
		Assert.False(Shown(shown));
		Assert.Equal("Score: 5", Text("Score"));
		Assert.Equal("Best Score: 5", Text("Best"));
		Assert.Equal(5, PlayerPrefs.GetInt("BestMouse"));

		bool[] before = animals.Select(Shown).ToArray();
		// 500 frames are 10 s. Each change must flip a single animal, 1.5 to 2.5 s after the
		// previous one, with about a frame of slack on each side.
		for(int frame = 0; frame < 500; frame++){
			Player.Frame();
			bool[] now = animals.Select(Shown).ToArray();
			int flips = now.Zip(before, (a, b) => a != b).Count(f => f);
			if(flips > 0){
				Assert.Equal(1, flips);
				Assert.InRange(Time.time - flipped, 1.49f, 2.53f);
				flipped = Time.time;
			}
			before = now;
		}
	}

	[Fact]
	public void AdBannersShowAndCycleWhileAnAdIsReadyAndATouchPlaysOne(){
		Player.Load("Main");
		Pub pub = Find("Pub").GetComponent<Pub>();
		Publicidade publicidade = Find("Publicidade").GetComponent<Publicidade>();
		// After each wait of 2.1 s the sprites are expected in the order ad2, ad3, ad1, since each
		// banner starts on its ad1.
		Sprite[] pubAds = { pub.ad2, pub.ad3, pub.ad1 };
		Sprite[] publicidadeAds = { publicidade.ad2, publicidade.ad3, publicidade.ad1 };
		for(int i = 0; i < 3; i++){
			Wait(2.1);
			Assert.True(pub.img.enabled && pub.but.enabled && publicidade.sr.enabled && Find("Publicidade").GetComponent<Collider>().enabled);
			Assert.Same(pubAds[i], pub.img.sprite);
			Assert.Same(publicidadeAds[i], publicidade.sr.sprite);
		}
		Host.Do("tap Publicidade");
		Assert.True(Advertisement.isShowing);
		// Advertisement shows for 3 s, so this wait lets the first ad end before the Pub is
		// touched.
		Wait(3);
		Host.Do("click Pub touchPub");
		Assert.True(Advertisement.isShowing);
		Wait(3);

		// With show off, or an empty ad id that is never ready, the banners stay off and nothing plays.
		pub.show = publicidade.show = false;
		// One frame lets each banner apply show = false.
		Player.Frame();
		Assert.False(pub.img.enabled || pub.but.enabled || publicidade.sr.enabled);
		pub.touchPub();
		Assert.False(Advertisement.isShowing);
		pub.show = publicidade.show = true;
		pub.androidAd = "";
		// Sending Awake again re-initialises with the empty id. Advertisement's readiness is one
		// static state, so both banners are expected to go off.
		Find("Pub").SendMessage("Awake");
		Player.Frame();
		Assert.False(pub.img.enabled || pub.but.enabled || publicidade.sr.enabled);
		pub.touchPub();
		Host.Do("tap Publicidade");
		Assert.False(Advertisement.isShowing);
	}

	[Fact]
	public void ScreenFitFillsTheCameraViewAndPlacesLayoutPointsOnTheScreen(){
		// Camera size 5 at 1280 x 720: the view is 160/9 x 10, and a point (px, py) of the
		// 1024 x 768 layout is at ((2 px - 1024) / 576 * 5, (2 py - 768) / 768 * 5); blank sprites
		// are 4 x 2.
		Screen.width = 1280;
		Screen.height = 720;
		// The finally block restores the 1024 x 768 screen that every other test assumes.
		try{
			Player.Load("Main");
			// The background is scaled to the view: 160/9 divided by the sprite width of 4, and 10
			// divided by the height of 2.
			Near(160 / 9f / 4, 10 / 2f, Find("Background").transform.localScale);
			Near(5.86806f, -2.39583f, Find("Cat").transform.position);
			Near(-6.63194f, 0.46875f, Find("Publicidade").transform.position);
			Player.Load("Credits");
			Near(160 / 9f / 4, 10 / 2f, Find("Credits").transform.localScale);
			Near(0, 2.8125f, Find("Logo").transform.position);
		}
		finally{
			Screen.width = 1024;
			Screen.height = 768;
		}
	}

	// The rules that the game rests on.

	[Fact]
	public void ScoreStopsOnceItReaches99999(){
		Player.Load("HideAndSeek");
		// At 5 a point, 20000 calls reach 100000. Uncapped, 20001 calls would give 100005, so the
		// last call must add nothing once the score has passed 99999.
		for(int i = 0; i < 20001; i++){
			Find("Mouse").SendMessage("Ponto");
		}
		Assert.Equal("Score: 100000", Text("Score"));
		Assert.Equal(100000, PlayerPrefs.GetInt("BestMouse"));
	}

	[Fact]
	public void CatchTargetSpinsInPlaceOnEveryThirdChangeOfDirection(){
		Player.Load("Catch");
		Transform target = Find("Catch1").transform;
		float start = Time.time;
		// The loop waits for the first spin, seen as a nonzero z in the rotation, for at most 3 s
		// of game time.
		while(target.rotation.z == 0){
			Assert.True(Time.time - start < 3);
			Player.Frame();
		}
		// Two drifts of 0.5 to 1.5 s each come first.
		Assert.InRange(Time.time - start, 1, 3.02f);
		Vector3 position = target.position;
		Player.Frame();
		// While it spins, one frame must leave its position exactly unchanged.
		Assert.Equal(0, (target.position - position).magnitude);
	}

	[Fact]
	public void AnimalShownIsHiddenByTheNextToggleAndItsSoundStops(){
		Player.Load("HideAndSeek");
		Animal bug = Find("bug").GetComponent<Animal>();
		// Calling setInGame directly toggles the animal: the first call shows it and the second
		// hides it.
		bug.setInGame();
		Assert.True(Shown("bug") && bug.GetComponent<AudioSource>().isPlaying);
		bug.setInGame();
		Assert.False(Shown("bug") || bug.inGame || bug.GetComponent<AudioSource>().isPlaying);
	}
}
