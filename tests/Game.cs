using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GoogleMobileAds.Common;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts clean: no objects, its own data folder, the game's statics back at their start.
public abstract class GameTest
{
	// the scenes loaded, in order
	protected readonly List<string> loads = new List<string>();

	protected GameTest()
	{
		clean();
	}

	protected void clean()
	{
		loads.Clear();
		Engine.Reset();
		Engine.DataPath = Path.Combine(Path.GetTempPath(), "logic-gates-tests", Guid.NewGuid().ToString("N"));
		Engine.LoadScene = name => loads.Add(name);
		EventManager.resetEvents();
		GameScores.currentLevelScores = new Hashtable();
		GameScores.currentButtons = GameScores.currentSwitches = GameScores.totalEndlessScore = 0;
		EndSign.isOn = EndSign.isRestarting = LevelManager.endlessMode = CameraControl.isSwiping = AlternateLevelRandomizer.startFade = false;
		MoveCounter.numMoves = 0;
		ConfigInfo.globalScaleUp = ConfigInfo.globalMoveUp = 1;
		BannerClient.latest = null;
	}

	protected static GameObject find(string name) => GameObject.Find(name);

	protected static T component<T>(string name) => GameObject.Find(name).GetComponent<T>();

	protected static GameObject prefab<T>(string name, string tag) where T : Component
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.AddComponent<T>();
		return Engine.Prefab(name, go);
	}

	// loads the example's level under that name, as the game would
	protected void level(string name = "Level1", Action addToCircuit = null)
	{
		Engine.LoadScene = scene =>
		{
			loads.Add(scene);
			if (Level.isLevel(scene))
				Level.Build(addToCircuit);
		};
		Application.LoadLevel(name);
		Engine.Frame(1f / 60);
		Engine.Frame(1f / 60);
	}

	// the gate and randomizer prefabs an endless level draws on, and the endless level type
	protected static void endlessPrefabs()
	{
		prefab<NANDGate>("NANDGate", "Gate");
		prefab<NORGate>("NORGate", "Gate");
		prefab<XNORGate>("XNORGate", "Gate");
		prefab<ORGate>("ORGate", "Gate");
		prefab<ANDGate>("ANDGate", "Gate");
		prefab<XORGate>("XORGate", "Gate");
		prefab<AlternateLevelRandomizer>("AlternateLevelRandomizer", "Untagged");
		PlayerPrefs.SetString("LevelType", "Endless");
	}

	// a switch fed by button A's wire, its outputs SwitchOut1 and SwitchOut2
	protected static TwoWaySwitch switchOnWireA()
	{
		GameObject flip = Level.clickable("TwoWaySwitch", 2.5f, -1.5f);
		flip.tag = "InputButton";
		flip.AddComponent<Animator>();
		flip.AddComponent<AudioSource>();
		TwoWaySwitch twoWay = flip.AddComponent<TwoWaySwitch>();
		twoWay.input = find("WireBUTTON_A");
		twoWay.outputOne = Level.wire("SwitchOut1", 2, 0);
		twoWay.outputTwo = Level.wire("SwitchOut2", 3, 0);
		return twoWay;
	}

	protected static bool wireOn(string name) => component<Wire>(name).isOn;

	protected static string moves() => component<TextMesh>("MovesText").text;

	// a level select button with its number label and three rating icons
	protected static GameObject levelButton()
	{
		GameObject go = Level.clickable("LevelSelectButton");
		LevelSelectButton button = go.AddComponent<LevelSelectButton>();
		button.levelLabel = Level.text("Label", go);
		GameObject[] icons = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			icons[i] = Level.make("Icon" + i, 0, 0, go);
			icons[i].AddComponent<SpriteRenderer>();
			icons[i].AddComponent<LevelSelectRatingIcon>().onIcon = Level.sprite("star on");
		}
		button.ratingIcon1 = icons[0];
		button.ratingIcon2 = icons[1];
		button.ratingIcon3 = icons[2];
		return go;
	}

	// presses both buttons of the example's level and waits for the stars
	protected static void win()
	{
		Engine.Click(find("ButtonA"));
		Engine.Click(find("ButtonB"));
		Engine.Run(4);
	}
}
