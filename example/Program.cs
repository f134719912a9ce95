// The game's start. The engine that loads these scripts can't be had here, so this example plays
// its part for one level and no more: it builds the objects a level scene holds (scenes are not
// written; missing art is a blank Sprite), loads "Level1", then turns each line of standard input
// into a click on the object of that name ("Escape" presses the back key), runs 5 seconds of
// frames and prints what the scene shows. Loading any scene but a level ends it.
using System;
using GoogleMobileAds.Common;
using UnityEngine;

public static class Level
{
	// a scene object at (x, y), under parent when given, at the parent's depth
	public static GameObject make(string name, float x = 0, float y = 0, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, parent == null ? 0 : parent.transform.position.z);
		return go;
	}

	public static GameObject text(string name, GameObject parent)
	{
		GameObject go = make(name, parent.transform.position.x, parent.transform.position.y, parent);
		go.AddComponent<TextMesh>();
		return go;
	}

	public static Sprite sprite(string name) => new Sprite { name = name };

	// a wire running up from (x, y - 0.5) to (x, y + 0.5), so current icons run along it
	public static GameObject wire(string name, float x, float y)
	{
		GameObject go = make(name, x, y);
		go.AddComponent<SpriteRenderer>();
		Wire wire = go.AddComponent<Wire>();
		wire.onSprite = sprite("wire on");
		wire.offSprite = sprite("wire off");
		make("StartPoint", x, y - 0.5f, go);
		make("EndPoint", x, y + 0.5f, go);
		return go;
	}

	public static GameObject button(string name, float x, float y, GameObject output)
	{
		GameObject go = make(name, x, y);
		go.tag = "InputButton";
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>();
		PowerButton button = go.AddComponent<PowerButton>();
		button.onSprite = sprite("button on");
		button.offSprite = sprite("button off");
		button.outputArray = new[] { output };
		return go;
	}

	public static GameObject clickable(string name, float x = 0, float y = 0, GameObject parent = null)
	{
		GameObject go = make(name, x, y, parent);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>();
		return go;
	}

	static T clickable<T>(string name, float x, float y, GameObject parent) where T : Component => clickable(name, x, y, parent).AddComponent<T>();

	public static void camera()
	{
		GameObject camera = make("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
	}

	// the pool that serves the wires' current icons
	public static void pool()
	{
		GameObject icon = new GameObject("CurrentIcon");
		icon.AddComponent<SpriteRenderer>();
		icon.AddComponent<CurrentIcon>();
		make("ObjectPool").AddComponent<ObjectPool>().objectPrefabs = new[] { Engine.Prefab("CurrentIcon", icon) };
	}

	// the screen fader, its overlay faded in and out
	public static FaderControl fader()
	{
		GameObject fader = make("LevelFader");
		GameObject overlay = make("FadeOverlay", 0, 0, fader);
		overlay.AddComponent<SpriteRenderer>();
		FaderControl faderControl = fader.AddComponent<FaderControl>();
		faderControl.objectsToFade = new[] { overlay };
		faderControl.maxVisibility = new[] { 1f };
		faderControl.fadeTime = 1;
		return faderControl;
	}

	// the level: two power buttons into an AND gate whose output lights the end sign; a test may
	// add parts to the circuit before the gate manager reads it
	public static void Build(Action addToCircuit = null)
	{
		camera();
		make("GameScores").AddComponent<GameScores>();
		GameObject moveCounter = make("MoveCounter");
		LevelManager levelManager = make("LevelManager").AddComponent<LevelManager>();
		levelManager.moveCounter = moveCounter;
		levelManager.threeStarMoves = 2;
		levelManager.twoStarMoves = 4;
		make("LevelIndex").AddComponent<LevelIndex>();
		GameObject sound = make("SoundManager");
		sound.AddComponent<BoxCollider2D>();
		sound.AddComponent<SoundManager>();
		make("ButtonSound", 0, 0, sound).AddComponent<AudioSource>();
		make("SwitchSound", 0, 0, sound).AddComponent<AudioSource>();
		make("Music").AddComponent<AudioSource>();
		moveCounter.AddComponent<BoxCollider2D>();
		moveCounter.AddComponent<MoveCounter>().moveDisplay = text("MovesText", moveCounter);
		pool();
		fader().gameObject.AddComponent<StartFade>();

		GameObject wireA = wire("WireBUTTON_A", -1, -1.5f), wireB = wire("WireBUTTON_B", 1, -1.5f), output = wire("OutputWire", 0, 1);
		button("ButtonA", -1, -3, wireA);
		button("ButtonB", 1, -3, wireB);
		GameObject gate = make("ANDGate");
		gate.tag = "Gate";
		ANDGate and = gate.AddComponent<ANDGate>();
		and.inputOne = wireA;
		and.inputTwo = wireB;
		and.output = output;
		addToCircuit?.Invoke();
		// after the wires, which its first check sets
		make("GateManager").AddComponent<GateManager>();

		GameObject win = make("WinScreen", 8, 0);
		win.transform.position = new Vector3(8, 0, -5);
		RatingDisplay rating = make("RatingDisplay", 8, 1, win).AddComponent<RatingDisplay>();
		GameObject[] stars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			stars[i] = make("Star" + (i + 1), 7 + i, 1, rating.gameObject);
			stars[i].AddComponent<Animator>();
			stars[i].AddComponent<RatingIcon>();
		}
		rating.icon1 = stars[0];
		rating.icon2 = stars[1];
		rating.icon3 = stars[2];
		WinScreen screen = win.AddComponent<WinScreen>();
		screen.ratingDisplay = rating.gameObject;
		screen.adUnitId = "win-screen-banner";
		screen.replayButton = clickable<WinScreenButton>("Replay", 7, -1, win).gameObject;
		screen.nextButton = clickable<WinScreenButton>("Next", 9, -1, win).gameObject;
		screen.replayButton.GetComponent<WinScreenButton>().isReplay = true;
		screen.nextButton.GetComponent<WinScreenButton>().isNext = true;
		screen.replayButton.GetComponent<WinScreenButton>().winScreen = win;
		screen.nextButton.GetComponent<WinScreenButton>().winScreen = win;
		EndSign endSign = make("EndSign", 0, 2.5f).AddComponent<EndSign>();
		endSign.inputs = new[] { output };
		endSign.labels = new[] { text("EndLabel", endSign.gameObject) };
		endSign.endScreen = win;

		GameObject menu = make("PauseMenu", -8, 0);
		menu.AddComponent<Animator>();
		Menu pause = menu.AddComponent<Menu>();
		pause.levelManager = levelManager.gameObject;
		pause.tierText = text("TierText", menu);
		pause.levelText = text("LevelText", menu);
		make("Menu").AddComponent<BoxCollider2D>().gameObject.AddComponent<MenuButton>().menu = menu;
		string[] choices = { "Resume", "Restart", "LevelSelect", "MainMenu" };
		for (int i = 0; i < choices.Length; i++)
		{
			MenuSelection choice = clickable<MenuSelection>(choices[i], -8, 1.5f - i, menu);
			choice.menu = menu;
			choice.isResume = i == 0;
			choice.isRestart = i == 1;
			choice.isLevelSelect = i == 2;
			choice.isMainMenu = i == 3;
			text("Label", choice.gameObject);
		}
	}

	// "Level1" to "Level135", not "LevelSelect"
	public static bool isLevel(string scene) => scene.StartsWith("Level") && int.TryParse(scene.Substring("Level".Length), out int number);

	static string onOff(bool on) => on ? "on" : "off";

	// how many of the win screen's stars are lit
	public static int stars()
	{
		int stars = 0;
		for (int i = 1; i <= 3; i++)
			stars += GameObject.Find("Star" + i).GetComponent<Animator>().GetBool("on") ? 1 : 0;
		return stars;
	}

	// what the scene shows, on one line
	public static string Describe()
	{
		string line = Application.loadedLevelName + " |";
		foreach (string name in new[] { "WireBUTTON_A", "WireBUTTON_B", "OutputWire" })
			line += " " + name + " " + onOff(GameObject.Find(name).GetComponent<Wire>().isOn);
		object saved = GameScores.currentLevelScores[LevelIndex.getCurrentLevelName()];
		BannerClient banner = BannerClient.latest;
		string bannerState = banner == null ? "none" : banner.destroyed ? "destroyed" : banner.shown ? "shown" : "hidden";
		return line + " | " + GameObject.Find("MovesText").GetComponent<TextMesh>().text + " | end sign " + onOff(EndSign.isOn)
			+ " | stars " + stars() + " | saved " + (saved ?? "none") + " | banner " + bannerState;
	}
}

public static class Program
{
	public static void Main()
	{
		bool ended = false;
		Engine.LoadScene = name =>
		{
			if (Level.isLevel(name))
				Level.Build();
			else
			{
				Console.WriteLine("loaded " + name);
				ended = true;
			}
		};
		Application.LoadLevel("Level1");
		Engine.Frame(1f / 60);
		string line;
		while (!ended && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			GameObject target = GameObject.Find(line);
			if (line == "Escape")
				Engine.Key(KeyCode.Escape);
			else if (target != null && target.GetComponent<BoxCollider2D>() != null)
				Engine.Click(target);
			else
			{
				Console.WriteLine("error: no active object to click named '" + line + "'");
				continue;
			}
			Engine.Run(5);
			if (!ended)
				Console.WriteLine(Level.Describe());
		}
	}
}
