// The host's part, which Unity's player and the game's scenes would do: each scene set up in code
// (scenes are not written; the art is blank sprites of one size), and the player's taps, clicks,
// keys and time.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.UI;

public static class Host {

	const string adId = "example";

	/// <summary>
	/// Must run before Player.Load, which only logs and returns for an unregistered name. Calling
	/// it again overwrites the same six keys, so repeating it is harmless.
	/// </summary>
	public static void Register(){
		Player.scenes["Main"] = MainScene;
		Player.scenes["Laser"] = LaserScene;
		Player.scenes["Whale"] = WhaleScene;
		Player.scenes["Catch"] = CatchScene;
		Player.scenes["HideAndSeek"] = HideAndSeekScene;
		Player.scenes["Credits"] = CreditsScene;
	}

	public static GameObject Find(string name){
		// Returns the earliest-added object in the scene with that name, or null; prefabs taken
		// out of the scene are never found.
		return Player.scene.Find(o => o.name == name);
	}

	/// <summary>
	/// One command of the player's input (tap NAME, click NAME METHOD, key KEY, wait SECONDS), then
	/// its frames.
	/// </summary>
	public static void Do(string command){
		// RemoveEmptyEntries makes repeated spaces harmless. An empty line gives no words, so verb
		// is "" and it reaches the unknown-command branch.
		string[] word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = word.Length > 0 ? word[0] : "";
		// For key and wait the second word is looked up too, but the result is only used by tap
		// and click.
		GameObject go = word.Length > 1 ? Find(word[1]) : null;
		// A tap or click on an unknown name prints the rest of the words and runs no frame.
		if((verb == "tap" || verb == "click") && go == null){
			Console.WriteLine("no object named " + string.Join(" ", word.Skip(1)));
			return;
		}
		if(verb == "tap"){
			// TapGesture.Tap does nothing while the object's Collider is off, yet the frame below
			// still runs.
			if(go.GetComponent<TapGesture>() == null){
				Console.WriteLine(word[1] + " takes no tap");
			}
			else{
				go.GetComponent<TapGesture>().Tap();
			}
		}
		else if(verb == "click" && word.Length == 3){
			// A Button that is off takes no click.
			if(go.GetComponent<Button>() is { enabled: false }){
				Console.WriteLine(word[1] + " is not showing");
			}
			else{
				// A pattern on a null Button is false, so an object without one is still messaged.
				// SendMessage calls the method on each of its MonoBehaviours and logs when none
				// has it. A click without exactly three words is an unknown command.
				go.SendMessage(word[2]);
			}
		}
		else if(verb == "key" && word.Length == 2 && Enum.TryParse(word[1], out KeyCode key)){
			// Player.Frame clears Input.pressed at its end, so the key is down only for the one
			// frame run below.
			Input.pressed = key;
		}
		else if(verb == "wait" && word.Length == 2 && float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)){
			// Each frame adds deltaTime (0.02 s), so "wait 0.3" runs about 15 frames, give or take
			// one from float rounding; zero or a negative number runs none.
			for(float end = Time.time + seconds; Time.time < end;){
				Player.Frame();
			}
			// Returning skips the trailing frame, so wait runs only its own frames.
			return;
		}
		else{
			Console.WriteLine("unknown command: " + command);
			return;
		}
		// Every other accepted command gets exactly one frame, so a scene load that it asks for
		// has happened before Do returns.
		Player.Frame();
	}

	/// <summary>
	/// The scene's name and the names of its objects that take a tap or a click.
	/// </summary>
	public static string Loaded(){
		var taps = Player.scene.Where(o => o.GetComponent<TapGesture>() != null).Select(o => o.name);
		// Lists the public instance methods declared on the object's first MonoBehaviour, which
		// are the names "click NAME METHOD" can send; DeclaredOnly leaves out inherited ones such
		// as StartCoroutine.
		var clicks = Player.scene.Where(o => o.GetComponent<Button>() != null).Select(o => o.name + " "
			+ string.Join("|", o.GetComponent<MonoBehaviour>().GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(m => m.Name)));
		return "== " + Player.sceneName + " | tap: " + string.Join(", ", taps) + " | click: " + string.Join(", ", clicks);
	}

	/// <summary>
	/// The scene's name, the texts it shows, and which of its objects that take a tap or a click show.
	/// </summary>
	public static string State(){
		// Text components in scene order, then the labels drawn by the last frame's OnGUI.
		var texts = Player.scene.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => t.text).Concat(GUI.labels);
		// A component that is absent counts as showing, so Menu, which has no Renderer or
		// Collider, shows while its Button is enabled.
		var showing = Player.scene.Where(o => (o.GetComponent<TapGesture>() != null || o.GetComponent<Button>() != null)
			&& o.GetComponent<Renderer>() is not { enabled: false } && o.GetComponent<Collider>() is not { enabled: false } && o.GetComponent<Button>() is not { enabled: false });
		return string.Join(" | ", texts.Prepend(Player.sceneName).Append("showing: " + string.Join(", ", showing.Select(o => o.name))));
	}

	static GameObject Sprite(string name){
		GameObject go = new GameObject(name);
		go.AddComponent<SpriteRenderer>().sprite = Blank();
		return go;
	}

	/// <summary>
	/// Each call makes a new 4 by 2 sprite, so every ad is a distinct object that Assert.Same can
	/// tell apart.
	/// </summary>
	static Sprite Blank(){
		return new Sprite(4, 2);
	}

	/// <summary>
	/// There is no Collider here, so TapGesture.Tap fires unless the scene adds one and turns it
	/// off.
	/// </summary>
	static GameObject Tappable(string name){
		GameObject go = Sprite(name);
		go.AddComponent<TapGesture>();
		go.AddComponent<AudioSource>();
		return go;
	}

	/// <summary>
	/// A label has no Renderer, Collider or TapGesture, so it never appears in Loaded's tap list or
	/// State's showing list.
	/// </summary>
	static GameObject Label(string name, string text){
		GameObject go = new GameObject(name);
		go.AddComponent<Text>().text = text;
		return go;
	}

	/// <summary>
	/// The "explosion" prefab, kept out of the scene: only its copies are found.
	/// </summary>
	static GameObject Effect(){
		GameObject go = new GameObject("Effect");
		go.tag = "explosion";
		go.AddComponent<ParticleSystem>();
		// The GameObject constructor put it in the scene, so it is taken back out. It is never
		// woken, and each caller gets its own prefab whose copies destroy themselves a second
		// after their Start.
		Player.scene.Remove(go);
		return go;
	}

	static void Camera(){
		// Camera.main is the first camera in scene order; only Main and Credits make one.
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
	}

	static void MainScene(){
		// Fields are assigned during the set-up, before Player.Load wakes the behaviours, so each
		// Awake and Start already sees them.
		Camera();
		GameObject background = Sprite("Background");
		background.AddComponent<Background>().sr = background.GetComponent<SpriteRenderer>();
		Sprite("Cat").AddComponent<Cat>();
		GameObject menu = new GameObject("Menu");
		menu.AddComponent<MainMenu>();
		menu.AddComponent<Button>();

		GameObject banner = new GameObject("Pub");
		Pub pub = banner.AddComponent<Pub>();
		pub.img = banner.AddComponent<Image>();
		pub.but = banner.AddComponent<Button>();
		// The chained assignment makes the Image start on ad1 itself, so the ads are expected to
		// cycle ad2, ad3, ad1.
		pub.ad1 = pub.img.sprite = Blank();
		pub.ad2 = Blank();
		pub.ad3 = Blank();
		pub.iOSAd = pub.androidAd = adId;
		pub.show = true;

		GameObject tapBanner = Tappable("Publicidade");
		// It is the only object in this scene given a Collider; the ad test checks that it stays
		// enabled with the banners.
		tapBanner.AddComponent<Collider>();
		Publicidade publicidade = tapBanner.AddComponent<Publicidade>();
		publicidade.sr = tapBanner.GetComponent<SpriteRenderer>();
		// ad1 is the very sprite the renderer already holds, as with Pub's Image.
		publicidade.ad1 = publicidade.sr.sprite;
		publicidade.ad2 = Blank();
		publicidade.ad3 = Blank();
		publicidade.iOSAd = publicidade.androidAd = adId;
		publicidade.show = true;

		Tappable("LaserButton").AddComponent<LaserButton>();
		Tappable("CatchButton").AddComponent<CatchButton>();
		Tappable("HideSeekButton").AddComponent<HideSeekButton>();
		Tappable("CreaditsButton").AddComponent<CreaditsButton>();
	}

	static void LaserScene(){
		RedDot dot = Tappable("RedDot").AddComponent<RedDot>();
		// The dot's bounds are x from -6 to 6 and y from -4 to 4; the tests check that it never
		// leaves them.
		dot.minX = -6;
		dot.maxX = 6;
		dot.minY = -4;
		dot.maxY = 4;
		dot.velocidade = 2;
		dot.pointSound = new AudioClip();
		dot.effect = Effect();
		dot.scoreGO = Label("Score", "Score: 0");
		dot.bestGO = Label("Best", "Best Score: 0");
		Tappable("BackArrow").AddComponent<BackArrow>();
	}

	/// <summary>
	/// The whale swims 12 waypoints on an ellipse; its fin and tail are sprites of their own.
	/// </summary>
	static void WhaleScene(){
		GameObject whale = Tappable("Bird");
		// Player.Frame moves any object with a Rigidbody by velocity times deltaTime.
		whale.AddComponent<Rigidbody>();
		Bird bird = whale.AddComponent<Bird>();
		bird.anim = whale.AddComponent<Animator>();
		bird.barbatana = Sprite("Fin");
		bird.cauda = Sprite("Tail");
		bird.velocidade = 3;
		bird.wayPoints = new Transform[12];
		for(int i = 0; i < bird.wayPoints.Length; i++){
			bird.wayPoints[i] = new GameObject("Waypoint" + i).transform;
			// Waypoint i sits at 30 degrees times i on an ellipse of half-widths 5 and 3: i = 0 is
			// at (5, 0), i = 3 near (0, 3), and i = 6 at (-5, 0).
			bird.wayPoints[i].position = new Vector3(5 * MathF.Cos(i * MathF.PI / 6), 3 * MathF.Sin(i * MathF.PI / 6), 0);
		}
		bird.splash = new AudioClip();
		bird.effect = Effect();
		bird.scoreGO = Label("Score", "Score: 0");
		bird.bestGO = Label("Best", "Best Score: 0");
		Tappable("BackArrow").AddComponent<BackArrow>();
	}

	static void CatchScene(){
		GameObject score = Label("Score", "Score: 0");
		GameObject best = Label("Best", "Best Score: 0");
		GameObject restart = new GameObject("Restart");
		restart.tag = "GameController";
		CatchRestart round = restart.AddComponent<CatchRestart>();
		round.catchObjects = new GameObject[3];
		for(int i = 0; i < round.catchObjects.Length; i++){
			// Names run from Catch1 to Catch3 (i + 1), and the array and the scene hold the same
			// objects.
			GameObject go = round.catchObjects[i] = Tappable("Catch" + (i + 1));
			go.tag = "Catch";
			Catch target = go.AddComponent<Catch>();
			target.minX = -6;
			target.maxX = 6;
			target.minY = -4;
			target.maxY = 4;
			target.velocidade = 2;
			target.timeLimit = 6;
			target.pointSound = new AudioClip();
			target.effect = Effect();
			// All three targets write to the same two labels, so their points add into one score.
			target.scoreGO = score;
			target.bestGO = best;
		}
		Tappable("BackArrow").AddComponent<BackArrow>();
	}

	/// <summary>
	/// The Mouse scorer's object is tagged "Animal": the animals send it Ponto.
	/// </summary>
	static void HideAndSeekScene(){
		GameObject scorer = new GameObject("Mouse");
		scorer.tag = "Animal";
		Mouse mouse = scorer.AddComponent<Mouse>();
		// The scorer keeps the three animal objects; it has no sprite or TapGesture, so it cannot
		// be tapped.
		mouse.mouse = NewAnimal("mouse");
		mouse.bug = NewAnimal("bug");
		mouse.bird = NewAnimal("bird");
		mouse.scoreGO = Label("Score", "Score: 0");
		mouse.bestGO = Label("Best", "Best Score: 0");
		Tappable("BackArrow").AddComponent<BackArrow>();
	}

	static GameObject NewAnimal(string name){
		GameObject go = Tappable(name);
		Animal animal = go.AddComponent<Animal>();
		animal.effect = Effect();
		animal.pointSound = new AudioClip();
		animal.animalSound = new AudioClip();
		return go;
	}

	static void CreditsScene(){
		Camera();
		GameObject credits = Sprite("Credits");
		credits.AddComponent<Credits>().sr = credits.GetComponent<SpriteRenderer>();
		// At 1280 x 720 the tests expect this layout point at (0, 2.8125): (2·512 − 1024)/576·5 =
		// 0 and (2·600 − 768)/768·5 = 2.8125.
		Sprite("Logo").AddComponent<PosResize>().position = new Vector3(512, 600, 0);
		Tappable("BackButton").AddComponent<BackButton>();
	}
}
