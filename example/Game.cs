// Plays Unity's part for the game's scripts: builds each scene's objects in code, wired as the
// inspector would, runs frames of 1/30 s and takes typed commands from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Game {
	public static void Main(string[] args) {
		// With no argument the platform is Android; any argument must name a RuntimePlatform
		// member exactly, or Enum.Parse throws before a scene is built.
		Start(args.Length > 0 ? args[0] : "Android");
		// The loop stops at the end of standard input or as soon as a script's Application.Quit
		// has set Engine.quit, even with lines left unread.
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>
	/// Starts the game at its first scene, on the platform named.
	/// </summary>
	public static void Start(string platform) {
		// Invariant culture makes float.Parse read "2.9" with a dot and makes the floats that Show
		// prints use a dot, on any machine locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Screen.width = 800;
		Screen.height = 500;
		Application.platform = Enum.Parse<RuntimePlatform>(platform);
		// The order gives the indices of Application.loadedLevel and LoadLevel(int):
		// UISplashScreen is 0, Level1 is 3 and Level5 is 7.
		Engine.scenes = new[] { "UISplashScreen", "UIMainMenu", "UILevelSelection", "Level1", "Level2", "Level3", "Level4", "Level5" };
		// This must be set before Engine.Load, which calls it to create the scene's objects and
		// then wakes them.
		Engine.buildScene = Build;
		// Resetting quit and timeScale lets Start run again in the same process after a Quit or
		// after a pause or failure that set the time scale to 0.
		Engine.quit = false;
		Time.timeScale = 1;
		Engine.Load(Engine.scenes[0]);
	}

	public static void Run(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank or all-space line splits into no words and does nothing.
		switch (w.Length == 0 ? "" : w[0]) {
		case "":
			break;
		case "wait":
			// Seconds become whole frames: "wait 2.9" runs 87 frames and "wait 0.1" runs 3. The
			// loop ends early once a script quits.
			for (int i = (int)Math.Round(float.Parse(w[1]) * 30); i > 0 && !Engine.quit; i--) Frame();
			break;
		case "click":
			// Words after the method name are passed as int arguments, so "click OnLevelClick 3"
			// calls OnLevelClick(3); a word that is not an integer makes int.Parse throw.
			Click(w[1], w.Skip(2).Select(n => (object)int.Parse(n)).ToArray());
			// The frame after the call applies any LoadLevel the method asked for and starts the
			// new scene's scripts.
			Frame();
			break;
		case "key":
			KeyCode key = Enum.Parse<KeyCode>(w[1]);
			// "key Escape 5" holds the key in five frames in a row. Input.EndFrame carries the
			// held keys into the next frame, so GetKeyDown is true only in the first of them.
			for (int i = w.Length > 2 ? int.Parse(w[2]) : 1; i > 0; i--) {
				Input.keys.Add(key);
				Frame();
			}
			break;
		case "touch":
			// The mouse follows the first touch, as Unity's does.
			TouchPhase phase = Enum.Parse<TouchPhase>(w[1]);
			Vector2 at = new Vector2(float.Parse(w[2]), float.Parse(w[3]));
			Input.touches = new[] { new Touch { position = at, phase = phase } };
			Input.mousePosition = at;
			// Began, Moved and Stationary come before Ended in TouchPhase, so they hold the mouse
			// down; Ended and Canceled release it.
			Input.mouseHeld = phase < TouchPhase.Ended;
			Frame();
			break;
		case "axis":
			// The axis value lasts one frame, since Input.EndFrame sets it back to 0.
			Input.horizontal = float.Parse(w[1]);
			Frame();
			break;
		case "finish":
			// What the game's finish trigger does.
			GamePlayValues.islevelCompleted = true;
			Frame();
			break;
		case "show":
			// Show only prints, with no frame run, so GUI.drawn still holds the previous frame's
			// drawing.
			Show();
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	static void Frame() {
		Engine.Frame(1 / 30f);
	}

	// A button press: the public method of the loaded scene's script that has it.
	static void Click(string method, object[] args) {
		// Only the first MonoBehaviour of each object is looked at, and the first object in
		// creation order whose script has a public method of that name wins.
		MonoBehaviour script = Engine.objects.Select(o => o.GetComponent<MonoBehaviour>()).FirstOrDefault(b => b != null && b.GetType().GetMethod(method) != null);
		if (script == null) Console.WriteLine("no script here has " + method);
		else Engine.Call(script, method, args);
	}

	/// <summary>
	/// Each GameObject adds itself to Engine.objects as it is constructed, so whatever is created
	/// here becomes the scene that Engine.Load then wakes.
	/// </summary>
	static void Build(string scene) {
		Console.WriteLine("scene " + scene);
		if (scene == "UISplashScreen") {
			new GameObject("UISplashScreen").AddComponent<UISplashScreen>();
		} else if (scene == "UIMainMenu") {
			GameObject o = new GameObject("UIMainMenu");
			UIMainMenu menu = o.AddComponent<UIMainMenu>();
			menu.gamePanel = Add("gamePanel", null, true);
			menu.soundImg = Add("soundImg", menu.gamePanel, true);
			menu.exitPanel = Add("exitPanel", null, false);
		} else if (scene == "UILevelSelection") {
			UILevelSelection selection = new GameObject("UILevelSelection").AddComponent<UILevelSelection>();
			selection.totalLevels = 5;
			selection.levelsSelection = Add("levelsSelection", null, true);
			// The icons are created in level order under levelsSelection, and tests find them by
			// child index; each has a Lock child that is on for every level but 1 and a Selected
			// child that is off.
			for (int i = 1; i <= 5; i++) {
				GameObject level = Add("Level" + i, selection.levelsSelection, true);
				Add("Lock", level, i > 1);
				Add("Selected", level, false);
			}
			selection.loadingScreen = Add("loadingScreen", null, false);
		} else {
			// Every other name, that is Level1 to Level5, builds the same level; only Level5 gets
			// the counting-up timer.
			BuildLevel(scene == "Level5");
		}
	}

	static void BuildLevel(bool countsUp) {
		UINController ui = new GameObject("UINController").AddComponent<UINController>();
		ui.canvas = new GameObject("Canvas").AddComponent<Canvas>();
		GameObject canvas = ui.canvas.gameObject;
		ui.gamePlay = Add("gamePlay", canvas, true);
		ui.scoreText = AddText("scoreText", ui.gamePlay, true);
		ui.soundImg = Add("soundImg", ui.gamePlay, true);
		Text timer = AddText("timerText", ui.gamePlay, false);
		ui.timerText = timer.gameObject;
		ui.RaceBtn = Add("RaceBtn", ui.gamePlay, false);
		ui.BrakeBtn = Add("BrakeBtn", ui.gamePlay, false);
		ui.Steering = Add("Steering", ui.gamePlay, false);
		SteeringController wheel = ui.Steering.AddComponent<SteeringController>();
		wheel.orthoCamera = new GameObject("Camera").AddComponent<Camera>();
		wheel.text = new Texture2D();
		wheel.maxRotation = 180;
		ui.StatementPanel = Add("StatementPanel", canvas, true);
		ui.gamePaused = Add("gamePaused", canvas, false);
		ui.pausedScoreText = AddText("pausedScoreText", ui.gamePaused, true);
		ui.levelCompleted = Add("levelCompleted", canvas, false);
		ui.completedScoreText = AddText("completedScoreText", ui.levelCompleted, true);
		ui.levelFailed = Add("levelFailed", canvas, false);
		ui.failedScoreText = AddText("failedScoreText", ui.levelFailed, true);
		// timeController has no parent and starts inactive, so its timer script gets neither Awake
		// nor Start until something activates it.
		ui.timeController = Add("timeController", null, false);
		if (countsUp) {
			ui.timeController.AddComponent<TimeControllerUp>().timerText = timer;
		} else {
			TimeControllerDown down = ui.timeController.AddComponent<TimeControllerDown>();
			down.timerText = timer;
			// A countdown from one minute: 1.1 s after the intro closes, the tests expect "0 :
			// 59".
			down.minuites = 1;
		}
		ui.vc = new GameObject("VehicleCamera").AddComponent<VehicleCamera>();
		ui.vc.distance = 6.5f;
		ui.vc.height = 1.14f;
		ui.vc.Angle = 17.3f;
	}

	/// <summary>
	/// The parent is set before the flag; an inactive parent makes all its children inactive in the
	/// hierarchy whatever their own flag.
	/// </summary>
	static GameObject Add(string name, GameObject parent, bool on) {
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		o.SetActive(on);
		return o;
	}

	static Text AddText(string name, GameObject parent, bool on) {
		return Add(name, parent, on).AddComponent<Text>();
	}

	static void Show() {
		Console.WriteLine("scene " + Engine.scene);
		// Only top-level objects start a walk, and the recursion prints each child under its
		// parent, two spaces deeper per level.
		foreach (GameObject o in Engine.objects)
			if (o.transform.parent == null) Show(o.transform, "  ");
		Console.WriteLine("PlayerPrefs " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
		Console.WriteLine("Time.timeScale " + Time.timeScale + ", AudioListener.pause " + AudioListener.pause);
		// Every public static field of GamePlayValues is listed by reflection, so new flags show
		// up without a change here.
		Console.WriteLine("GamePlayValues " + string.Join(", ", typeof(GamePlayValues).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => f.Name + "=" + f.GetValue(null))));
		Console.WriteLine("VehicleControl.steerAmount " + VehicleControl.steerAmount);
		VehicleCamera vc = Engine.objects.Select(o => o.GetComponent<VehicleCamera>()).FirstOrDefault(c => c != null);
		if (vc != null) Console.WriteLine("VehicleCamera distance " + vc.distance + ", height " + vc.height + ", Angle " + vc.Angle + ", yRotation " + vc.yRotation);
		foreach (string drawn in GUI.drawn) Console.WriteLine("OnGUI drew " + drawn);
	}

	static void Show(Transform t, string indent) {
		GameObject o = t.gameObject;
		Text text = o.GetComponent<Text>();
		Canvas canvas = o.GetComponent<Canvas>();
		Console.WriteLine(indent + o.name + (o.activeSelf ? " on" : " off") + (text != null ? " \"" + text.text + "\"" : "") + (canvas != null ? ", canvas " + (canvas.enabled ? "on" : "off") : ""));
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
	}
}
