using System.Collections;
using System.Linq;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;
using Xunit;

// One short test for each job of shared/jobs.md, through the game's own scripts.
public class JobTests : GameTest
{
	[Fact]
	public void Job01_SplashScreenLoadsTheMainMenuAfterJustOverOneSecond()
	{
		Level.make("Splash").AddComponent<SplashScreen>();
		Engine.Run(0.95f);
		Assert.Empty(loads);
		Engine.Run(0.1f);
		Assert.Equal(new[] { "MainMenu" }, loads);
	}

	[Fact]
	public void Job05_PressesAndSwitchFlipsPropagateCountAndSave()
	{
		level("Level1", () =>
		{
			GameObject flip = clickable("TwoWaySwitch", 2.5f, -1.5f);
			flip.tag = "InputButton";
			flip.AddComponent<Animator>();
			flip.AddComponent<AudioSource>();
			TwoWaySwitch twoWay = flip.AddComponent<TwoWaySwitch>();
			twoWay.input = find("WireBUTTON_A");
			twoWay.outputOne = Level.wire("SwitchOut1", 2, 0);
			twoWay.outputTwo = Level.wire("SwitchOut2", 3, 0);
		});
		Engine.Click(find("ButtonA"));
		Assert.True(wireOn("WireBUTTON_A"));
		Assert.NotEmpty(find("WireBUTTON_A").GetComponentsInChildren<CurrentIcon>());
		Assert.False(wireOn("OutputWire"));
		Assert.True(wireOn("SwitchOut1"));
		Assert.True(component<AudioSource>("ButtonSound").isPlaying);
		Engine.Run(0.5f);
		Engine.Click(find("TwoWaySwitch"));
		Assert.False(wireOn("SwitchOut1"));
		Assert.True(wireOn("SwitchOut2"));
		Assert.True(component<AudioSource>("SwitchSound").isPlaying);
		Engine.Click(find("ButtonB"));
		Assert.True(wireOn("OutputWire"));
		Assert.Equal("MOVES: 3", moves());
		GameScores.currentButtons = GameScores.currentSwitches = 0;
		GameScores.scores.Load();
		Assert.Equal((2, 1), (GameScores.currentButtons, GameScores.currentSwitches));
	}

	[Fact]
	public void Job06_WinningLocksRatesSavesAndOffersReplayAndNext()
	{
		level();
		win();
		Assert.True(EndSign.isOn);
		Assert.True(component<TextMesh>("EndLabel").color.a > 0.9f);
		Engine.Click(find("ButtonA"));
		Assert.Equal("MOVES: 2", moves());
		Assert.Equal(0, find("WinScreen").transform.position.x);
		Assert.Equal(3, starsShown());
		Assert.Equal(3, GameScores.currentLevelScores["Level 1"]);
		Assert.True(component<BoxCollider2D>("Next").enabled);
		Engine.Click(find("Replay"));
		Engine.Run(1);
		Assert.Equal(8, find("WinScreen").transform.position.x);
		Assert.Equal("MOVES: 0", moves());
		Assert.False(wireOn("WireBUTTON_A"));
		win();
		Assert.Equal(0, find("WinScreen").transform.position.x);
		Assert.True(component<BoxCollider2D>("Next").enabled);
		Engine.Click(find("Next"));
		Engine.Run(1);
		Assert.Equal(new[] { "Level1", "Level2" }, loads);
		Assert.Equal("MOVES: 0", moves());
	}

	[Fact]
	public void Job07_PauseMenuSlidesInRestartsAndLeaves()
	{
		level();
		Engine.Click(find("ButtonA"));
		Engine.Click(find("Menu"));
		Engine.Run(1);
		Assert.Equal(0, find("PauseMenu").transform.position.x, 3);
		Assert.Equal("CIRCUIT SCRAMBLE", component<TextMesh>("TierText").text);
		Assert.Equal("LEVEL 1", component<TextMesh>("LevelText").text);
		Engine.Click(find("Resume"));
		Engine.Run(1);
		Assert.Equal(-8, find("PauseMenu").transform.position.x, 3);
		Engine.Click(find("Menu"));
		Engine.Run(1);
		Engine.Click(find("Restart"));
		Engine.Run(1);
		Assert.Equal("MOVES: 0", moves());
		Assert.False(wireOn("WireBUTTON_A"));
		Assert.Equal(-8, find("PauseMenu").transform.position.x, 3);
		Engine.Click(find("Menu"));
		Engine.Run(1);
		Engine.Click(find("LevelSelect"));
		Engine.Run(0.9f);
		Assert.Equal(new[] { "Level1" }, loads);
		Engine.Run(0.2f);
		Assert.Equal(new[] { "Level1", "LevelSelect" }, loads);
	}

	[Fact]
	public void Job08_EndlessLevelIsRandomisedSolvableAndBanked()
	{
		prefab<NANDGate>("NANDGate", "Gate");
		prefab<NORGate>("NORGate", "Gate");
		prefab<XNORGate>("XNORGate", "Gate");
		prefab<ORGate>("ORGate", "Gate");
		prefab<ANDGate>("ANDGate", "Gate");
		prefab<XORGate>("XORGate", "Gate");
		prefab<AlternateLevelRandomizer>("AlternateLevelRandomizer", "Untagged");
		PlayerPrefs.SetString("LevelType", "Endless");
		UnityEngine.Random.seed = 3;
		level("Level20");
		Assert.Equal(1, component<SpriteRenderer>("FadeOverlay").material.color.a);
		Engine.Run(10);
		GameObject[] gates = GameObject.FindGameObjectsWithTag("Gate");
		Assert.Equal("ANDGate(Clone)", Assert.Single(gates).name);
		Assert.Null(find("FadeOverlay"));
		Assert.Equal("NEW LEVEL", find("LevelSelect").transform.Find("Label").GetComponent<TextMesh>().text);
		GameObject[] off = new[] { find("ButtonA"), find("ButtonB") }.Where(b => !b.GetComponent<PowerButton>().isOn).ToArray();
		Assert.NotEmpty(off);
		Assert.False(EndSign.isOn);
		LevelManager manager = component<LevelManager>("LevelManager");
		Assert.Equal((off.Length + 3, off.Length + 7), (manager.threeStarMoves, manager.twoStarMoves));
		string endless = loads.Last();
		foreach (GameObject button in off)
			Engine.Click(button);
		Engine.Run(4);
		Assert.Equal(3, GameScores.currentLevelScores["Endless Mode"]);
		Engine.Click(find("Next"));
		Engine.Run(1);
		Assert.Equal((3, 1), (GameScores.totalEndlessScore, GameScores.scores.endlessLevelsComplete));
		Assert.NotEqual(endless, loads.Last());
		Assert.StartsWith("Level", loads.Last());
	}

	[Fact]
	public void Job16_WinScreenShowsTheBannerAndNextDestroysIt()
	{
		level();
		win();
		BannerClient banner = BannerClient.latest;
		Assert.Equal(("win-screen-banner", AdSize.Banner, AdPosition.Bottom), (banner.adUnitId, banner.adSize, banner.position));
		Assert.True(banner.loaded && banner.shown);
		Engine.Click(find("Next"));
		Assert.True(banner.destroyed);
	}
}
