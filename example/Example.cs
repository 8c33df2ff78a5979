// The start, in place of the engine: builds scene "main" in code, turns typed commands into clicks, mouse and touches, runs the frames and prints what the screen shows.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Example {
	const float frame = 0.02f;

	/// <summary>
	/// Prints the state once at start, then answers each typed line until the input ends, when
	/// ReadLine gives null.
	/// </summary>
	public static void Main() {
		load();
		Console.WriteLine(show());
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine(command(line));
		}
	}

	/// <summary>Registers the builder of scene "main" and loads it: it is built at the end of the first frame and starts in the second.</summary>
	public static void load() {
		SceneManager.scenes["main"] = buildMain;
		SceneManager.LoadScene("main");
		run(2 * frame);
	}

	public static void run(float seconds) {
		// Rounds the time to whole frames, so run(1) runs 50 frames and a time under half a frame
		// runs none. At time scale 1, each 0.02 s frame runs exactly one fixed step of the engine.
		for (int i = 0; i < Math.Round(seconds / frame); i++) {
			Engine.runFrame(frame);
		}
	}

	public static string command(string line) {
		// Extra spaces are dropped, and an empty line leaves no words, so it falls to the help
		// text.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameManager manager = GameManager.singleTone;
		bool menu = menuShown;
		float x = 0, seconds = 0;
		// Only the last word is read as the seconds. A point needs exactly three words with the
		// seconds already parsed, as in "mouse 0.9 0.02", which gives x 0.9 and 0.02 s. Invariant
		// culture means a dot is always the decimal mark.
		bool timed = words.Length > 1 && number(words[words.Length - 1], out seconds);
		bool pointed = words.Length == 3 && timed && number(words[1], out x);
		Camera camera = Camera.main;
		// Each button case is guarded by what is on screen now. A button whose guard fails drops
		// to the shared case below and reports it missing, so the guarded cases must stay above
		// it.
		switch (words.Length == 0 ? "" : words[0]) {
			case "play" when menu:
				manager.OnClick_PlayButton();
				break;
			case "pause" when manager.pauseButton.activeSelf:
				manager.OnClick_pause();
				break;
			case "resume" when manager.pausePanel.activeSelf:
				manager.OnClick_resume();
				break;
			case "menu" when manager.pausePanel.activeSelf:
				manager.OnClick_menu();
				break;
			case "english" when menu:
				Object.FindObjectOfType<LanguageSelect>().OnClick_english();
				break;
			case "portugues" when menu:
				Object.FindObjectOfType<LanguageSelect>().OnClick_portugues();
				break;
			case "play": case "pause": case "resume": case "menu": case "english": case "portugues":
				return "that button is not on the screen now";
			case "mouse" when pointed:
				// x is a share of the screen width: 0.9 gives pixel 486 of 540, at half the
				// height. The button is held only for the run and released before the state is
				// printed.
				Input.mousePosition = new Vector3(x * camera.pixelWidth, camera.pixelHeight / 2);
				Input.held.Add(KeyCode.Mouse0);
				run(seconds);
				Input.held.Clear();
				return show();
			case "touch" when pointed:
				// One touch lasts for the run, and the touch list is emptied after it.
				Input.touches = new[] { new Touch { position = new Vector2(x * camera.pixelWidth, camera.pixelHeight / 2) } };
				run(seconds);
				Input.touches = new Touch[0];
				return show();
			case "wait" when timed:
				run(seconds);
				return show();
			default:
				// Also catches "mouse", "touch" or "wait" without valid numbers.
				return "commands: play, pause, resume, menu, english, portugues, mouse X SECONDS, touch X SECONDS (X from 0 at the left to 1 at the right), wait SECONDS";
		}
		// A scene that a button loads is built at the end of this frame and starts in the next.
		run(2 * frame);
		return show();
	}

	static bool number(string word, out float value) {
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>
	/// The menu counts as shown until its animator has received a "Hide" trigger. A rebuilt scene
	/// brings a new animator with an empty trigger list.
	/// </summary>
	static bool menuShown => !GameManager.singleTone.menuAnimator.triggers.Contains("Hide");

	static string show() {
		GameManager manager = GameManager.singleTone;
		Text label = manager.textLabel.GetComponent<Text>();
		Vector3 piece = manager.player.transform.localPosition;
		LevelInfo level = Object.FindObjectOfType<LevelInfo>();
		// texts[0] is the title built in buildMain.
		string menu = menuShown ? "\"" + Object.FindObjectOfType<InterfaceTranslate>().texts[0].text + "\"" : "hidden";
		// The level is shown from 1: levelNumber 0 adds to 1 before the string joins. "none"
		// appears when no active LevelInfo exists, because the levels under the inactive Prefabs
		// object are not found.
		return FormattableString.Invariant($"label \"{label.text}\" alpha {label.color.a:0.00} | piece ({piece.x:0.00}, {piece.y:0.00}) {(manager.player.inGame ? "in game" : "not in game")} | speed {manager.player.yVelocity:0.00} | level {(level == null ? "none" : level.levelNumber + 1 + "")} | {(manager.gamePaused ? "paused" : "running")} | break sound {(manager.breakSound.isPlaying ? "on" : "off")} | menu {menu}");
	}

	/// <summary>
	/// With a null parent the object sits at the root, and its local position is also its world
	/// position.
	/// </summary>
	static GameObject make(string name, Transform parent, float x, float y, string tag = "Untagged") {
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y);
		g.tag = tag;
		return g;
	}

	static GameObject box(string name, Transform parent, float x, float y, float width, float height, string tag = "Untagged") {
		GameObject g = make(name, parent, x, y, tag);
		g.AddComponent<Collider2D>().size = new Vector2(width, height);
		return g;
	}

	static Text text(string name, Transform parent, string value, float alpha) {
		Text t = make(name, parent, 0, 0).AddComponent<Text>();
		t.text = value;
		// Only alpha is set, so the label built with alpha 0 starts unseen.
		t.color = new Color { a = alpha };
		return t;
	}

	/// <summary>Scene "main": the menu, the label, the pause panel and button, the piece under its scroll handler, and two levels kept out of play.</summary>
	public static void buildMain() {
		GameObject main = make("GameManager", null, 0, 0);
		GameManager manager = main.AddComponent<GameManager>();
		GameObject menu = make("Menu", null, 0, 0);
		manager.menuAnimator = menu.AddComponent<Animator>();
		InterfaceTranslate translate = menu.AddComponent<InterfaceTranslate>();
		translate.texts = new[] { text("Title", menu.transform, "Tap to play", 1) };
		translate.portugues = new[] { "Toque para jogar" };
		translate.english = new[] { "Tap to play" };
		menu.AddComponent<LanguageSelect>();
		text("Credit", null, "Credits", 1);
		manager.textLabel = text("Label", null, "", 0).gameObject.AddComponent<TextLabel>();
		manager.pausePanel = make("PausePanel", null, 0, 0);
		// The pause panel and button start hidden, and the guards in command read these flags.
		manager.pausePanel.SetActive(false);
		manager.pauseButton = make("PauseButton", null, 0, 0);
		manager.pauseButton.SetActive(false);
		manager.breakSound = make("BreakSound", null, 0, 0).AddComponent<AudioSource>();
		manager.breakSound.length = 1;
		manager.winSentence = new[] { "Você venceu!", "You won!" };
		manager.levelCriationOffset = 8;
		manager.timeToResetLevel = 1;

		Transform handler = make("Handler", null, 0, 0).transform;
		// The "MainCamera" tag lets Camera.main find this camera. Sitting under the handler, it
		// moves with the piece's frame. Size 5 on 540 by 960 pixels gives a view 5.625 wide and 10
		// tall.
		Camera camera = make("Camera", handler, 0, 0, "MainCamera").AddComponent<Camera>();
		camera.orthographicSize = 5;
		camera.pixelWidth = 540;
		camera.pixelHeight = 960;
		box("Activator", handler, 0, 2, 5.6f, 0.5f, "Activator");
		// The Player tag and Rigidbody2D come before the scripts that read them.
		GameObject piece = box("Piece", handler, 0, -3, 0.5f, 0.5f, "Player");
		piece.AddComponent<Rigidbody2D>();
		manager.player = piece.AddComponent<PLayer>();
		manager.player.oscForceConstant = 0.2f;
		manager.player.bConstant = 0.1f;
		manager.player.impulseForce = 0.4f;
		manager.player.maxAnimationRadio = 1;
		manager.player.breakSound = manager.breakSound;
		piece.AddComponent<MouseController>();
		piece.AddComponent<TouchController>();
		// Whole is child 0 and the three hidden fragments follow, in creation order. The tests
		// rely on this through GetChild.
		make("Whole", piece.transform, 0, 0);
		for (int i = 0; i < 3; i++) {
			make("Fragment", piece.transform, 0, 0).SetActive(false);
		}

		GameObject prefabs = make("Prefabs", null, 0, 0);
		// Levels under this inactive object run no scripts and have no colliders. Instantiate
		// places a copy at the root, where the level's own activeSelf of true makes it active.
		prefabs.SetActive(false);
		manager.levels = new[] { level(prefabs.transform, 0, 2, "Nível 1", "Level 1"), level(prefabs.transform, 1, 3, "Nível 2", "Level 2") };
	}

	/// <summary>A level: the finish line at the top, a plain obstacle and the four moving ones, all clear of x = 0.</summary>
	static GameObject level(Transform prefabs, int number, float yVelocity, string portugues, string english) {
		GameObject level = make("Level " + (number + 1), prefabs, 0, 0);
		LevelInfo info = level.AddComponent<LevelInfo>();
		info.levelNumber = number;
		info.yVelocity = yVelocity;
		info.text = new[] { portugues, english };
		box("Finish", level.transform, 0, 20, 6, 0.5f, "LevelFinish");
		// The obstacles at x ±1.8, 1 wide, span 1.3 to 2.3 on each side, so a 0.5-wide piece at x
		// 0 passes between them.
		box("Block", level.transform, -1.8f, 4, 1, 1);
		SinMoviment swing = box("Swing", level.transform, 1.8f, 7, 1, 0.5f).AddComponent<SinMoviment>();
		swing.radio = 0.5f;
		swing.velocity = 2;
		swing.initialDelay = 90;
		box("Spinner", level.transform, -1.8f, 10, 1, 1).AddComponent<TurnAround>().anlgularVelocity = 90;
		SideMoviment slider = box("Slider", level.transform, 0, 12, 6, 0.5f, "Control").AddComponent<SideMoviment>();
		slider.finalPosition = new Vector3(-0.6f, 12);
		slider.velocity = 1;
		// As the slider's child, the wall moves with it: when the slider reaches x -0.6, the wall
		// stands at x 1.8, y 14.
		box("Wall", slider.transform, 2.4f, 2, 1, 1);
		TraonsformMover mover = box("Gate", level.transform, 0, 15, 6, 0.5f, "Control").AddComponent<TraonsformMover>();
		// The door, 1 wide, moves from x -2.8 toward the end marker at -1.6, both at y 17.
		mover.target = box("Door", level.transform, -2.8f, 17, 1, 1).transform;
		mover.to = make("DoorEnd", level.transform, -1.6f, 17).transform;
		mover.velocity = 1;
		return level;
	}
}
