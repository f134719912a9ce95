/*
 * Each fact builds a small scene in code, one object at a time, using Level and GameTest helpers,
 * and fills in the public fields the game's scripts read. It then drives the scene with Engine
 * clicks, key presses, mouse drags and timed runs. Finally it checks what the player would see or
 * what would be kept: wire states, positions, text, colours, the scene names in loads, and saved
 * scores. To build a second scene within one fact, a test calls Engine.Reset and builds again.
 * Saved data is checked by clearing the in-memory statics first, so a passing value must have come
 * back from storage. GameTest's constructor resets the engine, the data folder and the game's
 * statics, so no fact sees another's state.
 */
using System.Collections;
using System.Linq;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;
using Xunit;

// One short test for each job of shared/jobs.md, through the game's own scripts.
public class JobTests : GameTest
{
	/// <summary>
	/// Checks the splash delay.
	/// </summary>
	[Fact]
	public void Job01_SplashScreenLoadsTheMainMenuAfterJustOverOneSecond()
	{
		Level.make("Splash").AddComponent<SplashScreen>();
		// The 0.95 s run and the 0.1 s run bracket the delay: no scene may load by 0.95 s, and
		// MainMenu alone must have loaded by 1.05 s.
		Engine.Run(0.95f);
		Assert.Empty(loads);
		Engine.Run(0.1f);
		Assert.Equal(new[] { "MainMenu" }, loads);
	}

	/// <summary>
	/// Checks presses and switch flips: how they spread through the wires, the sounds, the move
	/// count and the saved counters.
	/// </summary>
	[Fact]
	public void Job05_PressesAndSwitchFlipsPropagateCountAndSave()
	{
		// The switch takes button A's wire as its input. One press of A must therefore light A's
		// wire and SwitchOut1, but not the gate's output while B is still off.
		level("Level1", () => switchOnWireA());
		Engine.Click(find("ButtonA"));
		Assert.True(wireOn("WireBUTTON_A"));
		Assert.NotEmpty(find("WireBUTTON_A").GetComponentsInChildren<CurrentIcon>());
		Assert.False(wireOn("OutputWire"));
		Assert.True(wireOn("SwitchOut1"));
		Assert.True(component<AudioSource>("ButtonSound").isPlaying);
		Engine.Run(0.5f);
		// The flip moves the current from the switch's first output to its second.
		Engine.Click(find("TwoWaySwitch"));
		Assert.False(wireOn("SwitchOut1"));
		Assert.True(wireOn("SwitchOut2"));
		Assert.True(component<AudioSource>("SwitchSound").isPlaying);
		Engine.Click(find("ButtonB"));
		Assert.True(wireOn("OutputWire"));
		// Three moves: press A, flip the switch, press B.
		Assert.Equal("MOVES: 3", moves());
		// Zeroing the counters before Load means the expected 2 presses and 1 flip must have been
		// written out, not just held in memory.
		GameScores.currentButtons = GameScores.currentSwitches = 0;
		GameScores.scores.Load();
		Assert.Equal((2, 1), (GameScores.currentButtons, GameScores.currentSwitches));
	}

	/// <summary>
	/// Checks winning: input locks, star rating, saving the best score, and the win screen's Replay
	/// and Next.
	/// </summary>
	[Fact]
	public void Job06_WinningLocksRatesSavesAndOffersReplayAndNext()
	{
		level();
		win();
		Assert.True(EndSign.isOn);
		Assert.True(component<TextMesh>("EndLabel").color.a > 0.9f);
		// A press after the win must be ignored, so the count stays at 2.
		Engine.Click(find("ButtonA"));
		Assert.Equal("MOVES: 2", moves());
		// The win screen rests at x 0 while shown; after Replay it is back at x 8.
		Assert.Equal(0, find("WinScreen").transform.position.x);
		Assert.Equal(3, Level.stars());
		Assert.Equal(3, GameScores.currentLevelScores["Level 1"]);
		Assert.True(component<BoxCollider2D>("Next").enabled);
		Engine.Click(find("Replay"));
		Engine.Run(1);
		Assert.Equal(8, find("WinScreen").transform.position.x);
		Assert.Equal("MOVES: 0", moves());
		Assert.False(wireOn("WireBUTTON_A"));
		// These two extra presses plus win()'s two make four moves, which must rate only two
		// stars. The saved best for Level 1 must stay at 3.
		Engine.Click(find("ButtonA"));
		Engine.Click(find("ButtonA"));
		win();
		Assert.Equal(0, find("WinScreen").transform.position.x);
		Assert.Equal(2, Level.stars());
		Assert.Equal(3, GameScores.currentLevelScores["Level 1"]);
		Assert.True(component<BoxCollider2D>("Next").enabled);
		Engine.Click(find("Next"));
		Engine.Run(1);
		// Next loads Level2 after Level1, and the new level's counter starts at 0.
		Assert.Equal(new[] { "Level1", "Level2" }, loads);
		Assert.Equal("MOVES: 0", moves());
	}

	/// <summary>
	/// Checks the pause menu: it slides in to x 0 and out to -8, it shows the tier and level, and
	/// Restart, Resume and LevelSelect work.
	/// </summary>
	[Fact]
	public void Job07_PauseMenuSlidesInRestartsAndLeaves()
	{
		level();
		Engine.Click(find("ButtonA"));
		Engine.Click(find("Menu"));
		Engine.Run(1);
		// Compared to three decimal places after the one-second slide.
		Assert.Equal(0, find("PauseMenu").transform.position.x, 3);
		Assert.Equal("CIRCUIT SCRAMBLE", component<TextMesh>("TierText").text);
		Assert.Equal("LEVEL 1", component<TextMesh>("LevelText").text);
		Engine.Click(find("Resume"));
		Engine.Run(1);
		Assert.Equal(-8, find("PauseMenu").transform.position.x);
		Engine.Click(find("Menu"));
		Engine.Run(1);
		Assert.Equal(0, find("PauseMenu").transform.position.x);
		// Restart must clear the moves and the lit wires, and must also send the menu back to -8.
		Engine.Click(find("Restart"));
		Engine.Run(1);
		Assert.Equal("MOVES: 0", moves());
		Assert.False(wireOn("WireBUTTON_A"));
		Assert.Equal(-8, find("PauseMenu").transform.position.x);
		// a press while the menu slides turns it back
		Engine.Click(find("Menu"));
		// 0.2 s is well short of the one-second runs above, so Resume arrives while the menu is
		// still moving in. The menu must still end at -8. The next block does the reverse with
		// Resume and then Menu.
		Engine.Run(0.2f);
		Engine.Click(find("Resume"));
		Engine.Run(1);
		Assert.Equal(-8, find("PauseMenu").transform.position.x);
		Engine.Click(find("Menu"));
		Engine.Run(1);
		Engine.Click(find("Resume"));
		Engine.Run(0.2f);
		Engine.Click(find("Menu"));
		Engine.Run(1);
		Assert.Equal(0, find("PauseMenu").transform.position.x);
		Engine.Click(find("LevelSelect"));
		// Leaving is delayed: nothing is loaded after 0.9 s, and LevelSelect is loaded by 1.1 s.
		Engine.Run(0.9f);
		Assert.Equal(new[] { "Level1" }, loads);
		Engine.Run(0.2f);
		Assert.Equal(new[] { "Level1", "LevelSelect" }, loads);
	}

	/// <summary>
	/// Checks an endless level: its layout is randomised, it needs at least one press, and its
	/// stars are added to the endless totals.
	/// </summary>
	[Fact]
	public void Job08_EndlessLevelIsRandomisedSolvableAndBanked()
	{
		endlessPrefabs();
		// A fixed seed makes the random layout the same on every run, so the test can name the one
		// gate that remains.
		UnityEngine.Random.seed = 3;
		// the gate waits on the switch's first output instead of button A's wire
		level("Level20", () => component<ANDGate>("ANDGate").inputOne = switchOnWireA().outputOne);
		// The fade overlay starts fully opaque and must be gone once the ten-second run ends.
		Assert.Equal(1, component<SpriteRenderer>("FadeOverlay").material.color.a);
		Engine.Run(10);
		GameObject[] gates = GameObject.FindGameObjectsWithTag("Gate");
		// Of the level's gates, only one clone made from a prefab is left tagged Gate, and the
		// level's own ANDGate has gone.
		Assert.Equal("ANDGate(Clone)", Assert.Single(gates).name);
		Assert.Null(find("FadeOverlay"));
		Assert.Equal("NEW LEVEL", find("LevelSelect").transform.Find("Label").GetComponent<TextMesh>().text);
		// The buttons left off are the presses the puzzle needs. Star thresholds are 4 and 8 moves
		// beyond that count, so one off button gives 5 and 9.
		GameObject[] off = new[] { find("ButtonA"), find("ButtonB") }.Where(b => !b.GetComponent<PowerButton>().isOn).ToArray();
		Assert.NotEmpty(off);
		Assert.False(EndSign.isOn);
		LevelManager manager = component<LevelManager>("LevelManager");
		Assert.Equal((off.Length + 4, off.Length + 8), (manager.threeStarMoves, manager.twoStarMoves));
		// Kept so the test can show that Next goes on to a different level.
		string endless = loads.Last();
		foreach (GameObject button in off)
			Engine.Click(button);
		Engine.Run(4);
		Assert.Equal(3, GameScores.currentLevelScores["Endless Mode"]);
		Engine.Click(find("Next"));
		Engine.Run(1);
		// Next adds the three stars to the endless total and counts one completed endless level.
		Assert.Equal((3, 1), (GameScores.totalEndlessScore, GameScores.scores.endlessLevelsComplete));
		Assert.NotEqual(endless, loads.Last());
		Assert.StartsWith("Level", loads.Last());
	}

	/// <summary>
	/// Checks the win-screen banner: its unit, size and position, hiding on Replay, reuse on a
	/// second win, and destruction on Next.
	/// </summary>
	[Fact]
	public void Job16_WinScreenShowsTheBannerAndNextDestroysIt()
	{
		level();
		win();
		BannerClient banner = BannerClient.latest;
		Assert.Equal(("win-screen-banner", AdSize.Banner, AdPosition.Bottom), (banner.adUnitId, banner.adSize, banner.position));
		Assert.True(banner.loaded && banner.shown);
		Engine.Click(find("Replay"));
		Assert.False(banner.shown);
		win();
		// The second win shows the same banner object again rather than creating a new one.
		Assert.Same(banner, BannerClient.latest);
		Assert.True(banner.shown);
		Engine.Click(find("Next"));
		Assert.True(banner.destroyed);
	}

	// the main menu scene: the menus, their buttons, the classic wire animation and two lit wires
	static void mainMenu()
	{
		// Builds the main menu scene.
		Level.camera();
		Level.make("GameScores").AddComponent<GameScores>();
		FaderControl fade = Level.fader();
		Level.pool();
		GameObject controller = Level.make("AllMenus", 0, 0.5f);
		AllMenuController menus = controller.AddComponent<AllMenuController>();
		menus.mainMenu = Level.make("Main", 0, 0, controller);
		// Each submenu sits at an offset inside AllMenus. Opening a submenu moves AllMenus by the
		// opposite offset: Classic at x 8.5 moves it to x -8.5, and Stats at y 9.5 moves it to y
		// -9.5.
		menus.classicMenu = Level.make("ClassicMenu", 8.5f, 0, controller);
		menus.endlessMenu = Level.make("EndlessMenu", -8.5f, 0, controller);
		menus.statsMenu = Level.make("StatsMenu", 0, 9.5f, controller);
		menus.creditsMenu = Level.make("CreditsMenu", 0, -10.5f, controller);
		MainMenuAccents accents = Level.make("Accents").AddComponent<MainMenuAccents>();
		accents.wire1 = Level.wire("MenuWire1", -2, 3);
		accents.wire2 = Level.wire("MenuWire2", 2, 3);
		accents.wire1.GetComponent<Wire>().mainMenuWire = true;
		GameObject animation = Level.make("ClassicAnimation");
		animation.AddComponent<ClassicModeAnimation>().wires = new[] { Level.wire("ClassicWire1", -1, 4), Level.wire("ClassicWire2", 1, 4) };
		string[] names = { "Classic", "Endless", "Stats", "Credits", "Back", "ClassicContinue", "EndlessContinue", "Help" };
		for (int i = 0; i < names.Length; i++)
		{
			// Buttons go two to a row. x alternates between -1 and 1 (i % 2 * 2 - 1), and y drops
			// by one every two buttons (1 - i / 2), so index 5 sits at (1, -1).
			GameObject go = Level.clickable(names[i], i % 2 * 2 - 1, 1 - i / 2);
			if (names[i] == "Endless")
			{
				Level.text("Line1", go).GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
				Level.make("LockDescription", 0, 0, go);
			}
			MainMenuButton button = go.AddComponent<MainMenuButton>();
			button.menuBackground = go;
			button.allMenuController = controller;
			button.classicModeAnimation = animation;
			button.faderControl = fade.gameObject;
			// Exactly one flag is set on each button, chosen by the button's index in names.
			button.isClassic = i == 0;
			button.isEndless = i == 1;
			button.isStats = i == 2;
			button.isCredits = i == 3;
			button.isBack = i == 4;
			button.isClassicContinue = i == 5;
			button.isEndlessContinue = i == 6;
			button.isHelp = i == 7;
		}
		Engine.Run(0.1f);
	}

	/// <summary>
	/// Checks the main menu: the lit wires, the Endless lock, the slides to submenus and back, and
	/// the scenes each continue button loads.
	/// </summary>
	[Fact]
	public void Job02_MainMenuSlidesAnimatesLocksEndlessAndLoads()
	{
		mainMenu();
		Assert.True(wireOn("MenuWire1") && wireOn("MenuWire2"));
		Assert.NotEmpty(find("MenuWire1").GetComponentsInChildren<CurrentIcon>());
		// With no level scores, Endless is locked: its collider is off and its first line is
		// dimmed to alpha 0.6.
		Assert.False(component<BoxCollider2D>("Endless").enabled);
		Assert.NotNull(find("LockDescription"));
		Assert.Equal(new Color(0, 0, 0, 0.6f), component<TextMesh>("Line1").color);
		Engine.Click(find("Classic"));
		Engine.Run(1.6f);
		Assert.Equal((-8.5f, 0.5f), (find("AllMenus").transform.position.x, find("AllMenus").transform.position.y));
		Assert.True(wireOn("ClassicWire1"));
		Engine.Click(find("Back"));
		Engine.Run(1);
		Assert.Equal(0, find("AllMenus").transform.position.x);
		Assert.False(wireOn("ClassicWire1"));
		Engine.Click(find("Stats"));
		Engine.Run(1);
		Assert.Equal(-9.5f, find("AllMenus").transform.position.y);
		Engine.Click(find("ClassicContinue"));
		Engine.Run(1);
		Assert.Equal("Classic", PlayerPrefs.GetString("LevelType"));
		mainMenu();
		Engine.Click(find("Help"));
		Engine.Run(1);
		// A score on level 135 must unlock the Endless button in the menu built next.
		GameScores.currentLevelScores["Level 135"] = 3;
		mainMenu();
		Assert.True(component<BoxCollider2D>("Endless").enabled);
		Engine.Click(find("EndlessContinue"));
		Engine.Run(1);
		Assert.Equal("Endless", PlayerPrefs.GetString("LevelType"));
		// The loads in order are LevelSelect and HelpMenu, then an endless level, which must be
		// named Level7 up to Level124.
		Assert.Equal(new[] { "LevelSelect", "HelpMenu" }, loads.Take(2));
		Assert.InRange(int.Parse(loads[2].Substring("Level".Length)), 7, 124);
	}

	[Fact]
	public void Job03_BackKeyLoadsTheMainMenuAndQuitsFromIt()
	{
		Level.fader();
		Engine.Run(0.1f);
		// Escape away from the main menu loads MainMenu. After that load, the second Escape must
		// quit and load nothing more.
		Engine.Key(KeyCode.Escape);
		Engine.Frame(0.1f);
		Assert.Equal(new[] { "MainMenu" }, loads);
		Level.fader();
		Engine.Run(0.1f);
		Engine.Key(KeyCode.Escape);
		Engine.Frame(0.1f);
		Assert.True(Engine.QuitCalled);
		Assert.Single(loads);
	}

	/// <summary>
	/// Checks level select: 135 buttons with locks and stars, swiping between pages and snapping
	/// back, page icons, and loading a level.
	/// </summary>
	[Fact]
	public void Job04_LevelSelectLocksRatesLoadsAndPages()
	{
		Level.camera();
		Level.make("GameScores").AddComponent<GameScores>();
		Level.fader();
		GameObject prefab = levelButton();
		Level.make("ObjectPool").AddComponent<ObjectPool>().objectPrefabs = new[] { Engine.Prefab("LevelSelectButton", prefab), Engine.Prefab("StraightBar", new GameObject("StraightBar")) };
		GameObject holder = Level.make("Buttons", -1.8f, 2.3f);
		holder.AddComponent<LevelButtonCreator>();
		PaginationControl pages = Level.make("Pages").AddComponent<PaginationControl>();
		pages.paginationIcons = Enumerable.Range(0, 6).Select(i => Level.make("Page" + i)).ToArray();
		foreach (GameObject page in pages.paginationIcons)
			page.AddComponent<Animator>();
		CameraControl control = Level.make("LevelCamera").AddComponent<CameraControl>();
		control.levelButtonHolder = holder;
		control.paginationControl = pages.gameObject;
		// Level 2 is passed, so level 3 (index 2) is open and level 4 (index 3) is locked and
		// faded. Level 2's single star lights only the first icon. The score on level 27 opens
		// level 28.
		GameScores.currentLevelScores["Level 1"] = 3;
		GameScores.currentLevelScores["Level 2"] = 1;
		GameScores.currentLevelScores["Level 27"] = 2;
		Engine.Run(0.1f);

		Assert.Equal(135, holder.transform.childCount);
		GameObject level2 = holder.transform.GetChild(1).gameObject, level4 = holder.transform.GetChild(3).gameObject;
		Assert.Equal("4", level4.GetComponent<LevelSelectButton>().levelLabel.GetComponent<TextMesh>().text);
		Assert.False(level4.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(0.5f, level4.GetComponent<SpriteRenderer>().color.a);
		Assert.True(holder.transform.GetChild(2).gameObject.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal("star on", level2.GetComponent<LevelSelectButton>().ratingIcon1.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Null(level2.GetComponent<LevelSelectButton>().ratingIcon2.GetComponent<SpriteRenderer>().sprite);
		// Button 26 starts the next page. It lies 4.6 to the right of button 1, which matches the
		// holder's move from -1.8 to -6.4 after one swipe.
		Assert.Equal(holder.transform.GetChild(0).position.x + 4.6f, holder.transform.GetChild(25).position.x, 3);

		// Dragging from world x 1 to x -1 and releasing swipes one page to the left.
		Vector3 start = Camera.main.WorldToScreenPoint(new Vector3(1, -3.5f, 0));
		Engine.Mouse(true, start);
		Engine.Run(0.1f);
		Engine.Mouse(true, Camera.main.WorldToScreenPoint(new Vector3(-1, -3.5f, 0)));
		Engine.Run(0.1f);
		Engine.Mouse(false, start);
		Engine.Run(0.1f);
		// pressed again while the page still snaps
		Engine.Mouse(true, Camera.main.WorldToScreenPoint(new Vector3(0, -3.5f, 0)));
		Engine.Run(1);
		// The holder is at -6.4, one page along. The press made during the snap must not stop the
		// page turn.
		Assert.Equal(-6.4f, holder.transform.position.x, 3);
		Engine.Mouse(false, start);
		Engine.Run(0.1f);
		Assert.True(pages.paginationIcons[1].GetComponent<Animator>().GetBool("isOn"));
		Assert.False(pages.paginationIcons[0].GetComponent<Animator>().GetBool("isOn"));
		Engine.Mouse(true, start);
		Engine.Run(0.1f);
		// A drag of only 0.5 falls short, so the holder snaps back to the same page.
		Engine.Mouse(true, Camera.main.WorldToScreenPoint(new Vector3(0.5f, -3.5f, 0)));
		Engine.Run(0.1f);
		Engine.Mouse(false, start);
		Engine.Run(1);
		Assert.Equal(-6.4f, holder.transform.position.x, 3);

		// Index 27 is level 28, unlocked by the score on level 27.
		Engine.Click(holder.transform.GetChild(27).gameObject);
		Engine.Run(1);
		Assert.Equal(new[] { "Level28" }, loads);
	}

	// the stats panel, its six labels in the order the menu shows them
	static StatsMenu stats()
	{
		StatsMenu stats = Level.make("Stats").AddComponent<StatsMenu>();
		stats.buttonPushLabel = Level.text("ButtonsPushed", stats.gameObject);
		stats.switchLabel = Level.text("SwitchesMoved", stats.gameObject);
		stats.classicLevelsLabel = Level.text("ClassicLevels", stats.gameObject);
		stats.classicScoreLabel = Level.text("ClassicScore", stats.gameObject);
		stats.endlessLevelLabel = Level.text("EndlessLevels", stats.gameObject);
		stats.endlessScoreLabel = Level.text("EndlessScore", stats.gameObject);
		return stats;
	}

	/// <summary>
	/// Reads the six labels in the same order as the expected arrays in the stats tests.
	/// </summary>
	static string[] statsShown() => new[] { "ButtonsPushed", "SwitchesMoved", "ClassicLevels", "ClassicScore", "EndlessLevels", "EndlessScore" }
		.Select(label => component<TextMesh>(label).text).ToArray();

	static void saveScores()
	{
		Level.make("GameScores").AddComponent<GameScores>();
		Engine.Run(0.1f);
		GameScores.currentLevelScores = new Hashtable { ["Level 1"] = 3, ["Level 2"] = 2 };
		GameScores.currentButtons = 7;
		GameScores.currentSwitches = 4;
		GameScores.totalEndlessScore = 5;
		GameScores.scores.endlessLevelsComplete = 2;
		// The values are saved, then the level scores and counters are cleared, so the stats must
		// read the saved ones.
		GameScores.scores.Save();
		GameScores.currentLevelScores = new Hashtable();
		GameScores.currentButtons = GameScores.currentSwitches = 0;
	}

	[Fact]
	public void Job09_StatsShowWhatWasSaved()
	{
		saveScores();
		stats();
		Engine.Run(0.1f);
		// Expected: 7 presses, 4 flips, 2 of 135 levels, 5 of 405 stars (135 levels × 3), 2
		// endless levels and an endless score of 5.
		Assert.Equal(new[] { "7", "4", "2 / 135", "5 / 405", "2", "5" }, statsShown());
	}

	/// <summary>
	/// Checks that progress is reset only after Okay, and that each panel shows and hides on the
	/// right button.
	/// </summary>
	[Fact]
	public void Job10_SettingsResetOnlyAfterConfirmation()
	{
		Level.camera();
		saveScores();
		StatsMenu shown = stats();
		GameObject panel = Level.make("SettingsPanel"), confirmation = Level.make("Confirmation"), result = Level.make("Result");
		string[] names = { "Settings", "ResetProgress", "ResetOkay", "ResetCancel", "StatusOkay" };
		GameObject[] parents = { null, panel, confirmation, confirmation, result };
		for (int i = 0; i < names.Length; i++)
		{
			// Settings is a root button, ResetProgress sits on the panel, Okay and Cancel sit on
			// the confirmation, and StatusOkay sits on the result. Each button gets the flag for
			// its index.
			GameObject go = Level.clickable(names[i], i - 2, 0, parents[i]);
			SettingsButton button = go.AddComponent<SettingsButton>();
			button.settingsMenu = panel;
			button.resetConfirmation = confirmation;
			button.resetResult = result;
			button.stats = shown.gameObject;
			button.rendererObject = go;
			button.isActivate = i == 0;
			button.isResetProgress = i == 1;
			button.isResetOkay = i == 2;
			button.isResetCancel = i == 3;
			button.isStatusOkay = i == 4;
		}
		// All three panels start hidden; only the clicks below show them.
		panel.SetActive(false);
		confirmation.SetActive(false);
		result.SetActive(false);
		Engine.Run(0.1f);
		Engine.Click(find("Settings"));
		Engine.Click(find("ResetProgress"));
		Assert.True(confirmation.activeSelf);
		Engine.Click(find("ResetCancel"));
		Assert.False(confirmation.activeSelf);
		// Cancel must leave progress untouched; 2 of 135 levels are still shown.
		Assert.Equal("2 / 135", statsShown()[2]);
		Engine.Click(find("ResetProgress"));
		Engine.Click(find("ResetOkay"));
		// After Okay, every stat reads zero and the in-memory level scores are empty.
		Assert.Equal(new[] { "0", "0", "0 / 135", "0 / 405", "0", "0" }, statsShown());
		Assert.Empty(GameScores.currentLevelScores);
		Assert.True(result.activeSelf && !confirmation.activeSelf);
		Engine.Click(find("StatusOkay"));
		Assert.False(result.activeSelf);
	}

	static void soundScene()
	{
		Level.make("Initialization").AddComponent<Initialization>();
		Level.camera();
		GameObject manager = Level.make("SoundManager");
		manager.AddComponent<BoxCollider2D>();
		manager.AddComponent<SoundManager>();
		Level.make("ButtonSound", 0, 0, manager).AddComponent<AudioSource>();
		Level.make("SwitchSound", 0, 0, manager).AddComponent<AudioSource>();
		Level.make("Music").AddComponent<AudioSource>();
		foreach (string name in new[] { "SoundToggle", "MusicToggle" })
		{
			SoundControlButton toggle = Level.clickable(name, name == "SoundToggle" ? -1 : 1).AddComponent<SoundControlButton>();
			toggle.isSound = name == "SoundToggle";
			toggle.isMusic = !toggle.isSound;
			toggle.onSprite = Level.sprite("on");
			toggle.offSprite = Level.sprite("off");
			toggle.soundMananger = manager;
		}
		Engine.Run(0.1f);
	}

	/// <summary>
	/// Checks that the sound and music toggles mute their sources, save their state and read it
	/// back after a rebuild.
	/// </summary>
	[Fact]
	public void Job11_SoundAndMusicTogglesAreSavedAndReadBack()
	{
		soundScene();
		Engine.Click(find("MusicToggle"));
		Engine.Click(find("SoundToggle"));
		Assert.True(component<AudioSource>("Music").mute);
		Assert.Equal("off", component<SpriteRenderer>("SoundToggle").sprite.name);
		// Each toggle is saved as the string "False" when off.
		Assert.Equal(("False", "False"), (PlayerPrefs.GetString("Sound On"), PlayerPrefs.GetString("Music On")));
		EventManager.triggerEvent(EventType.ButtonPressed);
		// With sound off, a button-press event must not play the button sound.
		Assert.False(component<AudioSource>("ButtonSound").isPlaying);
		Engine.Reset();
		// The rebuilt scene must take the music being off from the saved settings. Another sound
		// click turns the sound back on.
		soundScene();
		Assert.Equal("off", component<SpriteRenderer>("MusicToggle").sprite.name);
		Assert.True(component<AudioSource>("Music").mute);
		Engine.Click(find("SoundToggle"));
		EventManager.triggerEvent(EventType.ButtonPressed);
		Assert.True(component<AudioSource>("ButtonSound").isPlaying);
	}

	// a tutorial: its content slides in, with the inputs and output it shows, and a Done button
	static GameObject tutorial(string name, float x)
	{
		Level.pool();
		GameObject tutorial = Level.make(name, x, 0);
		GameObject content = Level.make("TutorialContent", x, 0, tutorial);
		content.AddComponent<Animator>();
		Tutorial play = content.AddComponent<Tutorial>();
		play.isANDTutorial = true;
		play.input1 = Level.wire("TutorialIn1", x - 1, -1);
		play.input2 = Level.wire("TutorialIn2", x + 1, -1);
		play.output = Level.wire("TutorialOut", x, 1);
		play.largeCollider = Level.make("Blocker", x, 0, tutorial);
		Level.clickable("Done", x, -2, tutorial).AddComponent<TutorialDoneButton>().tutorial = content;
		return tutorial;
	}

	/// <summary>
	/// Checks the help menu: viewed tutorials are unlocked, opening one spawns and plays it, and
	/// ReplayHelp loads ReplayTutorial.
	/// </summary>
	[Fact]
	public void Job12_HelpMenuUnlocksViewedTutorialsAndPlaysThem()
	{
		Level.camera();
		// Only the AND tutorial is marked viewed, so the OR button must read -LOCKED- and have its
		// collider off.
		Level.make("GameScores").AddComponent<GameScores>().tutorialsViewed["ANDTutorial"] = true;
		GameObject and = tutorial("ANDTutorial", 0), or = new GameObject("ORTutorial");
		// The tutorial prefab is registered under the resource path the help button loads from.
		Engine.Prefab("GameElements/Tutorials/ANDTutorial", and);
		string[] names = { "AndHelp", "OrHelp", "ReplayHelp" };
		for (int i = 0; i < 3; i++)
		{
			GameObject go = Level.clickable(names[i], 0, 1 - i);
			Level.text("Shadow", Level.text("Label", go));
			HelpMenuButton button = go.AddComponent<HelpMenuButton>();
			button.isAnd = i == 0;
			button.isOr = i == 1;
			button.isTutorial = i == 2;
			button.tutorialObject = i == 0 ? and : or;
		}
		Engine.Run(0.1f);
		Assert.Equal("AND GATE", find("AndHelp").transform.Find("Label").GetComponent<TextMesh>().text);
		Assert.Equal("-LOCKED-", find("OrHelp").transform.Find("Label").GetComponent<TextMesh>().text);
		Assert.False(component<BoxCollider2D>("OrHelp").enabled);
		Engine.Click(find("AndHelp"));
		Engine.Run(2);
		// The spawned tutorial is a clone parented to the button that opened it.
		Transform shown = find("AndHelp").transform.Find("ANDTutorial(Clone)");
		Assert.Equal(0, shown.position.x);
		Assert.True(shown.Find("TutorialContent").GetComponent<Animator>().GetBool("startANDTutorial"));
		Engine.Click(find("ReplayHelp"));
		Assert.Equal(new[] { "ReplayTutorial" }, loads);
	}

	/// <summary>
	/// Checks that a tutorial slides in once, is recorded as viewed, and that Done resets it,
	/// slides it back and removes the blocker.
	/// </summary>
	[Fact]
	public void Job13_TutorialSlidesInOnceAndDoneSlidesItBack()
	{
		Level.camera();
		Level.make("GameScores").AddComponent<GameScores>();
		GameObject shown = tutorial("ANDTutorial", 6);
		Engine.Run(0.5f);
		// After 0.5 s the tutorial is still at x 6, and it reaches 0 by 2 s, so the slide starts
		// after a delay.
		Assert.Equal(6, shown.transform.position.x);
		Engine.Run(1.5f);
		Assert.Equal(0, shown.transform.position.x);
		Animator animator = component<Animator>("TutorialContent");
		Assert.True(animator.GetBool("startTutorial") && animator.GetBool("startANDTutorial"));
		Assert.True(GameScores.scores.tutorialsViewed.ContainsKey("ANDTutorial"));
		find("TutorialContent").SendMessage("startAll");
		Assert.True(wireOn("TutorialOut"));
		Engine.Click(find("Done"));
		Engine.Run(2);
		Assert.False(wireOn("TutorialIn1") || wireOn("TutorialIn2") || wireOn("TutorialOut"));
		Assert.False(animator.enabled);
		// Done switches off all three wires and the animator, slides the tutorial back to x 6 and
		// destroys the blocker.
		Assert.Equal(6, shown.transform.position.x);
		Assert.Null(find("Blocker"));

		Engine.Reset();
		Level.make("GameScores").AddComponent<GameScores>();
		shown = tutorial("ANDTutorial", 6);
		// The tutorial is rebuilt over the same saved data, where it is already viewed, so it must
		// be destroyed rather than shown.
		Engine.Run(1);
		Assert.False(shown);

		Engine.Reset();
		// In endless mode the tutorial is destroyed without being recorded as viewed.
		PlayerPrefs.SetString("LevelType", "Endless");
		Level.make("GameScores").AddComponent<GameScores>();
		shown = tutorial("ORTutorial", 6);
		Engine.Run(0.1f);
		Assert.False(shown);
		Assert.False(GameScores.scores.tutorialsViewed.ContainsKey("ORTutorial"));
	}

	[Fact]
	public void Job14_StartTutorialStepsThroughItsTextsThenLoadsLevelOne()
	{
		// Runs the start tutorial twice, fresh and then as a replay. Together they must load
		// Level1 and then HelpMenu, one load each.
		foreach (bool replay in new[] { false, true })
		{
			Engine.Reset();
			Level.camera();
			StartTutorial steps = Level.make("StartTutorial").AddComponent<StartTutorial>();
			steps.gameObject.AddComponent<Animator>();
			steps.isReplay = replay;
			steps.tutorialTexts = Enumerable.Range(1, 7).Select(i => Level.make("Text" + i)).ToArray();
			foreach (GameObject text in steps.tutorialTexts)
			{
				text.AddComponent<TextMesh>();
				text.AddComponent<StartTutorialFader>();
			}
			steps.nextButton = Level.make("NextButton");
			Level.make("NextButtonBorder", 0, 0, steps.nextButton).AddComponent<SpriteRenderer>();
			Level.text("NextButtonText", steps.nextButton).AddComponent<BoxCollider2D>().gameObject.AddComponent<StartTutorialNextButton>().tutorial = steps.gameObject;
			steps.nextButton.AddComponent<StartTutorialFader>().isNextButton = true;
			Engine.Run(2);
			Assert.Equal(1, component<TextMesh>("Text1").color.a, 2);
			Assert.Equal(-2, steps.nextButton.transform.localPosition.y);
			Engine.Click(find("NextButtonText"));
			Engine.Run(2);
			Assert.Equal(0, component<TextMesh>("Text1").color.a, 2);
			Assert.Equal(1, component<TextMesh>("Text2").color.a, 2);
			// After the first Next, the Next button has moved from y -2 to -1.66.
			Assert.Equal(-1.66f, steps.nextButton.transform.localPosition.y);
			// Six more clicks after the first make seven, one for each text, and the last click
			// finishes the tutorial.
			for (int i = 2; i <= 7; i++)
			{
				Engine.Click(find("NextButtonText"));
				Engine.Run(2);
			}
		}
		Assert.Equal(new[] { "Level1", "HelpMenu" }, loads);
	}

	[Fact]
	public void Job15_SavedDataSurvivesARestart()
	{
		Level.make("GameScores").AddComponent<GameScores>();
		ConfigInfo config = Level.make("Config").AddComponent<ConfigInfo>();
		config.numButtons = 6;
		Engine.Run(0.1f);
		// With six buttons, the global scale-up becomes 1.36.
		Assert.Equal(1.36f, ConfigInfo.globalScaleUp);
		GameScores.scores.addLevelScore("Level 1", 2);
		GameScores.addButtonPush();
		GameScores.addSwitchMove();
		GameScores.scores.addTutorial("ANDTutorial");
		// This stands in for a restart. After the engine reset and cleared statics, a new
		// GameScores must load the level score, both counters and the viewed tutorial from saved
		// data.
		Engine.Reset();
		GameScores.currentLevelScores = new Hashtable();
		GameScores.currentButtons = GameScores.currentSwitches = 0;
		Level.make("GameScores").AddComponent<GameScores>();
		Engine.Run(0.1f);
		Assert.Equal(2, GameScores.currentLevelScores["Level 1"]);
		Assert.Equal((1, 1), (GameScores.currentButtons, GameScores.currentSwitches));
		Assert.True(GameScores.scores.tutorialsViewed.ContainsKey("ANDTutorial"));
	}
}
