using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Assets.Scripts.Movement;
using UnityEngine;

/// <summary>
/// Does the engine's part for the scripts in src/: builds each scene's objects with the scripts
/// attached and wired, calls Start once and Update each frame, loads the scene a script asks for,
/// and feeds touches, keys, tilt and triggers from typed commands.
/// </summary>
public class Host {
	/// <summary>
	/// Name of the scene the last successful Load built, or null before the first load; enter and
	/// exit work only while it is playerScene.
	/// </summary>
	public string scene;
	/// <summary>
	/// Counts frames across all scenes and is never reset, so Time.time keeps rising through scene
	/// loads.
	/// </summary>
	int frames;
	/// <summary>
	/// Objects already sent Start; an object kept across a load stays in this set, so it is not
	/// started again.
	/// </summary>
	readonly HashSet<GameObject> started = new HashSet<GameObject>();

	/// <summary>
	/// Gives null when no object has the name; when two share a name, the one made first wins.
	/// </summary>
	public GameObject Find(string name) {
		return GameObject.scene.FirstOrDefault(g => g.name == name);
	}

	// Runs one command line and gives back what the player sees, or one line saying what is wrong.
	public string Run(string line) {
		// Empty entries are dropped, so extra spaces do no harm, and a blank line gives no command
		// and just the report.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string error = word.Length == 0 ? null : Command(word);
		// A failed command prints only its error line; a good command or a blank line prints the
		// full report.
		return error != null ? error + "\n" : Report();
	}

	string Command(string[] word) {
		// A case whose when clause fails, such as "wait abc" or "tilt 1", falls through to default
		// and is reported as an unknown command.
		float x = 0, y = 0;
		switch (word[0]) {
			case "tap":
				// tap needs exactly one name; a missing name, an extra word, an unknown or
				// inactive object, or one without a GUIElement all give the error.
				GUIElement element = word.Length == 2 ? Find(word[1])?.GetComponent<GUIElement>() : null;
				if (element == null || !element.gameObject.activeSelf) {
					return "no element " + string.Join(" ", word.Skip(1)) + " here";
				}
				Rect inset = element.pixelInset;
				Vector3 place = element.transform.localPosition;
				Touch touch = new Touch { phase = TouchPhase.Began };
				// Aims at the centre of the element's pixel rectangle, which HitTest accepts: Play
				// at (0.5, 0.6) with the default inset (-60, -20, 120, 40) on 1280 by 720 gives
				// 640 - 60 + 60 = 640 and 432 - 20 + 20 = 432.
				touch.position = new Vector2(place.x * Screen.width + inset.x + inset.width / 2, place.y * Screen.height + inset.y + inset.height / 2);
				Frame(new[] { touch }, KeyCode.None);
				return null;
			case "key" when word.Length == 2 && word[1] == "escape":
				Frame(new Touch[0], KeyCode.Escape);
				return null;
			case "tilt" when word.Length == 3 && Number(word[1], out x) && Number(word[2], out y):
				// Runs no frame; the tilt stays in Input.acceleration for every later frame until
				// the next tilt.
				Input.acceleration = new Vector3(x, y, 0);
				return null;
			case "wait" when word.Length == 2 && Number(word[1], out x):
				// Thirty frames a second, rounded: "wait 0.1" runs 3 frames, "wait 0.03" runs 1,
				// and 0 or a negative time runs none.
				for (int i = 0; i < Math.Round(x * 30); i++) {
					Frame(new Touch[0], KeyCode.None);
				}
				return null;
			case "load" when word.Length == 2:
				return Load(word[1]) ? null : "no scene " + word[1];
			// && binds before ||, so enter takes any one name, or Gate followed by a Trick name; a
			// bare "enter Gate" makes a gate with Trick.none.
			case "enter" when word.Length == 2 || word.Length == 3 && word[1] == "Gate" && Enum.GetNames(typeof(Trick)).Contains(word[2]):
			case "exit" when word.Length == 2:
				GameObject plane = scene == "playerScene" ? Find("Player") : null;
				if (plane == null) {
					return "no plane here";
				}
				// The object joins the scene as it is made; its tag is what the Collider passed
				// below reports.
				GameObject other = new GameObject(word[1]) { tag = word[1] };
				if (word[1] == "Gate") {
					other.AddComponent<GateScript>().trickType = word.Length == 3 ? Enum.Parse<Trick>(word[2]) : Trick.none;
				}
				// Starts the new object, and the plane if it has not started, before the trigger
				// message arrives.
				StartAll();
				plane.SendMessage(word[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.AddComponent<Collider>());
				// One frame after the trigger lets Update act on it and runs any scene load it
				// asked for.
				Frame(new Touch[0], KeyCode.None);
				// Other objects are removed after that frame; a gate stays in the scene unless a
				// script removed it.
				if (word[1] != "Gate") {
					GameObject.scene.Remove(other);
				}
				return null;
			default:
				return "unknown command " + string.Join(" ", word);
		}
	}

	static bool Number(string text, out float number) {
		// The invariant culture makes "0.5" parse the same on every machine; a failed parse makes
		// the when clause fail.
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
	}

	// Objects of the old scene go, but those kept across loads; the new scene's objects start.
	public bool Load(string name) {
		// help builds nothing, so loading it only empties the scene and sets the name; an unknown
		// name returns false before anything is removed.
		Action build = name switch {
			"MainMenu" => MainMenu,
			"help" => () => { },
			"Selector" => Selector,
			"loading" => Loading,
			"playerScene" => PlayerScene,
			"endScene" => EndScene,
			_ => null
		};
		if (build == null) {
			return false;
		}
		// Removal comes before building, so each builder starts from the kept objects alone.
		GameObject.scene.RemoveAll(g => !GameObject.kept.Contains(g));
		scene = name;
		build();
		StartAll();
		return true;
	}

	void Frame(Touch[] touches, KeyCode key) {
		Input.touches = touches;
		Input.keyDown = key;
		// Pre-increment: frame n runs at n/30 s, so the first frame is at 1/30 s, not 0.
		Time.time = ++frames / 30f;
		StartAll();
		// Iterates a copy, because an Update may add or destroy objects; an object destroyed
		// earlier in the same frame is skipped, and one made during the frame gets its first
		// Update only in a later frame.
		foreach (GameObject g in GameObject.scene.ToList()) {
			if (g.activeSelf && GameObject.scene.Contains(g)) {
				g.SendMessage("Update");
			}
		}
		string next = Application.levelToLoad;
		// Cleared before Load, so a request made by the new scene's Start survives and is loaded
		// after the next frame.
		Application.levelToLoad = null;
		if (next != null) {
			Load(next);
		}
	}

	void StartAll() {
		foreach (GameObject g in GameObject.scene.ToList()) {
			// started.Add is false for an object already started, so each object gets Start at
			// most once; an inactive one waits for a later call.
			if (g.activeSelf && started.Add(g)) {
				g.SendMessage("Start");
			}
		}
	}

	public string Report() {
		StringBuilder report = new StringBuilder("scene " + scene + "\n");
		foreach (GameObject g in GameObject.scene.Where(g => g.activeSelf && g.GetComponent<GUIText>() != null)) {
			GUIText text = g.GetComponent<GUIText>();
			string color = text.color == Color.green ? "green" : text.color == Color.red ? "red" : text.color == Color.white ? "white" : text.color.ToString();
			report.AppendLine("  " + g.name + ": \"" + text.text + "\" " + color);
		}
		report.AppendLine("  saved Level " + PlayerPrefs.GetInt("Level") + ", Airplane " + PlayerPrefs.GetInt("Airplane"));
		GameObject player = scene == "playerScene" ? Find("Player") : null;
		if (player != null) {
			report.AppendLine("  plane at " + player.transform.localPosition + " rotation " + player.transform.localRotation.eulerAngles);
			report.AppendLine("  buttons" + string.Concat(new[] { "Acc", "Left", "Right", "Invers" }.Select(b => " " + b + " " + Find(b).transform.localPosition)));
		}
		foreach (AudioClip clip in AudioSource.played) {
			report.AppendLine("  sound " + clip.name);
		}
		// Cleared here so that each report lists only the sounds played since the last one.
		AudioSource.played.Clear();
		if (Application.openedURL != null) {
			report.AppendLine("  open " + Application.openedURL);
		}
		if (Application.quitAsked) {
			report.AppendLine("  quit");
		}
		Application.openedURL = null;
		Application.quitAsked = false;
		return report.ToString();
	}

	GameObject Make(string name, float x = 0, float y = 0, float z = 0) {
		GameObject g = new GameObject(name);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	GUIText Text(string name, float x, float y, string text = "") {
		GUIText guiText = Make(name, x, y).AddComponent<GUIText>();
		guiText.text = text;
		return guiText;
	}

	void MainMenu() {
		Text("Play", 0.5f, 0.6f, "Play").gameObject.AddComponent<TouchbuttonScript>();
		Text("Help", 0.5f, 0.45f, "Help").gameObject.AddComponent<helpbutton>();
		Text("Mute", 0.5f, 0.3f).gameObject.AddComponent<MuterScript>();
		Make("PublicVars").AddComponent<PublicVarsScript>();
	}

	void Selector() {
		Text("Level1", 0.25f, 0.8f, "Level 1").gameObject.AddComponent<level1s>();
		Text("Level2", 0.25f, 0.65f, "Level 2").gameObject.AddComponent<level2s>();
		Text("Level3", 0.25f, 0.5f, "Level 3").gameObject.AddComponent<level3s>();
		Text("Level4", 0.25f, 0.35f, "Level 4").gameObject.AddComponent<level4s>();
		Text("Level5", 0.25f, 0.2f, "Level 5").gameObject.AddComponent<level5s>();
		Text("Bee", 0.75f, 0.6f, "Bee").gameObject.AddComponent<beescript>();
		Text("Firefly", 0.75f, 0.4f, "Firefly").gameObject.AddComponent<fireflyscript>();
	}

	void Loading() {
		GUITexture background = Make("Background").AddComponent<GUITexture>();
		background.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		background.gameObject.AddComponent<LoadingScript>().bg = background;
	}

	void PlayerScene() {
		LevelHandler levelHandler = Make("LevelHandler").AddComponent<LevelHandler>();
		levelHandler.levels = new GameObject[5];
		GameObject[] spawners = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			levelHandler.levels[i] = Make("Level" + (i + 1));
			// Spawner i+1 stands at (100i, 20 + 10i, 0), turned 90i degrees about y: Spawner2 is
			// at (100, 30, 0), facing 90.
			spawners[i] = Make("Spawner" + (i + 1), 100 * i, 20 + 10 * i, 0);
			spawners[i].transform.localRotation = Quaternion.Euler(0, 90 * i, 0);
		}
		GameObject player = Make("Player");
		player.AddComponent<AudioSource>();
		PlayerHandler handler = player.AddComponent<PlayerHandler>();
		PlayerController controller = player.AddComponent<PlayerController>();
		handler.playerController = controller;
		controller.playerHandler = handler;
		controller.speed = 1;
		controller.turnSpeed = 4;
		controller.riseSpeed = 0.5f;
		controller.airplane = Make("Model");
		handler.plane1 = Make("plane1");
		handler.plane2 = Make("plane2");
		handler.plane3 = Make("plane3");
		AnimPropeller propeller = Make("Propeller").AddComponent<AnimPropeller>();
		propeller.speed = 20;
		handler.propeller = propeller.gameObject;
		handler.camera = Make("Camera");
		handler.explosion = Make("Explosion").transform;
		handler.attentionText = Text("AttentionText", 0.5f, 0.8f);
		handler.pointText = Text("ScoreText", 0.15f, 0.9f);
		handler.timeText = Text("TimeText", 0.85f, 0.9f);
		handler.msgText = Text("MessageText", 0.5f, 0.5f);
		handler.spawners = spawners;
		controller.accButton = Make("Acc").AddComponent<GUITexture>();
		controller.leftButton = Make("Left").AddComponent<GUITexture>();
		controller.rightButton = Make("Right").AddComponent<GUITexture>();
		controller.inversButton = Make("Invers").AddComponent<GUITexture>();
		handler.okSound = new AudioClip { name = "ok" };
		handler.wrongSound = new AudioClip { name = "wrong" };
		handler.explosionSound = new AudioClip { name = "explosion" };
		handler.planeSound = Make("EngineSound").AddComponent<AudioSource>();
	}

	void EndScene() {
		CompletedScript completed = Make("Completed").AddComponent<CompletedScript>();
		completed.levelText = Text("LevelText", 0.5f, 0.7f);
		completed.scoreText = Text("ScoreText", 0.5f, 0.6f);
		completed.timeText = Text("TimeText", 0.5f, 0.5f);
		completed.menuBt = Text("Menu", 0.3f, 0.2f, "Menu");
		completed.shareBt = Make("Share", 0.7f, 0.2f).AddComponent<GUITexture>();
		completed.ic = Make("InteractiveConsole").AddComponent<InteractiveConsole>();
	}
}
