/*
 * Xunit tests for a Unity game built from power buttons, wires and logic gates. Each test builds a
 * scene through the Level helpers and advances simulated time with Engine.Run or Engine.Frame. It
 * then clicks objects or sends messages, and checks wire state, EndSign, the recorded level loads
 * or the static scores in GameScores. The circuit and truthTable helpers build a small gate rig
 * and read its output after each button press. The other tests cover endless-mode solving,
 * end-sign timing, star ratings, score saving, level order, pooled wire icons and event callbacks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, related cases grouped.
public class RuleTests : GameTest
{
	// power buttons In1.. each driving a wire into a gate of type T with the output wire Out
	T circuit<T>(string tag, int inputs) where T : Component
	{
		// clean runs before the scene is rebuilt, so one test can build several rigs in turn.
		clean();
		Level.camera();
		Level.pool();
		Level.make("GameScores").AddComponent<GameScores>();
		for (int i = 1; i <= inputs; i++)
			Level.button("In" + i, i * 2 - 4, -3, Level.wire("Wire" + i, i * 2 - 4, -1.5f));
		Level.wire("Out", 0, 1);
		// Only a TwoWaySwitch gets its own name, because the test later finds that object by name
		// to click it; every other gate is named "Gate".
		GameObject gate = Level.clickable(typeof(T).Name == "TwoWaySwitch" ? "TwoWaySwitch" : "Gate", 0, 0);
		gate.tag = tag;
		gate.AddComponent<Animator>();
		return gate.AddComponent<T>();
	}

	void start()
	{
		// The GateManager is added only after the test has assigned the gate's wires, and 0.1 s
		// then runs before any press.
		Level.make("GateManager").AddComponent<GateManager>();
		Engine.Run(0.1f);
	}

	static string press(string name)
	{
		// An empty name reads the output without clicking, giving the reading for the current
		// inputs.
		if (name != "")
			Engine.Click(find(name));
		return wireOn("Out") ? "1" : "0";
	}

	// the output with inputs off/off, on/off, off/on, on/on
	string truthTable<T>() where T : Gate
	{
		Gate gate = circuit<T>("Gate", 2);
		gate.inputOne = find("Wire1");
		gate.inputTwo = find("Wire2");
		gate.output = find("Out");
		start();
		// Trace: "" reads off/off and In1 reads on/off; the unrecorded In1 press turns it off
		// again, so In2 reads off/on and the last In1 reads on/on.
		string seen = press("") + press("In1");
		press("In1");
		return seen + press("In2") + press("In1");
	}

	[Fact]
	public void EveryGateSpreadsItsRuleThroughTheGateManager()
	{
		// Each string lists the output for off/off, on/off, off/on, on/on; AND, for example, is 1
		// only in the last case.
		Assert.Equal("0001", truthTable<ANDGate>());
		Assert.Equal("0111", truthTable<ORGate>());
		Assert.Equal("0110", truthTable<XORGate>());
		Assert.Equal("1110", truthTable<NANDGate>());
		Assert.Equal("1000", truthTable<NORGate>());
		Assert.Equal("1001", truthTable<XNORGate>());

		Inverter inverter = circuit<Inverter>("Inverter", 1);
		inverter.input = find("Wire1");
		inverter.output = find("Out");
		start();
		Assert.Equal("10", press("") + press("In1"));

		// In1 and In2 are the data inputs, In3 selects In2 when on
		Multiplexer multiplexer = circuit<Multiplexer>("Gate", 3);
		multiplexer.inputOne = find("Wire1");
		multiplexer.inputTwo = find("Wire2");
		multiplexer.inputThree = find("Wire3");
		multiplexer.output = find("Out");
		start();
		// Trace: all off gives 0; In1 on with In3 off passes In1, giving 1; In3 on passes In2,
		// which is off, giving 0; In2 on gives 1.
		Assert.Equal("0101", press("") + press("In1") + press("In3") + press("In2"));

		TwoWaySwitch twoWay = circuit<TwoWaySwitch>("InputButton", 1);
		twoWay.input = find("Wire1");
		twoWay.outputOne = find("Out");
		twoWay.outputTwo = Level.wire("Out2", 3, 1);
		start();
		Assert.Equal("01", press("") + press("In1"));
		// Clicking the switch moves the current from Out to Out2; after 0.5 s, switching In1 off
		// leaves both outputs off.
		Engine.Click(find("TwoWaySwitch"));
		Assert.True(wireOn("Out2") && !wireOn("Out"));
		Engine.Run(0.5f);
		Engine.Click(find("In1"));
		Assert.False(wireOn("Out2") || wireOn("Out"));
	}

	[Fact]
	public void EndlessStartWithCollapsedPairsLandsOnTheButtonsOfItsDigits()
	{
		// an OR gate from the wires in1 and in2 to the wire out
		void or(string in1, string in2, GameObject output)
		{
			GameObject gate = Level.make("ORGate");
			gate.tag = "Gate";
			ORGate or = gate.AddComponent<ORGate>();
			or.inputOne = find(in1);
			or.inputTwo = find(in2);
			or.output = output;
		}
		endlessPrefabs();
		// A fixed seed makes the randomizer draw the same start and solution on every run.
		UnityEngine.Random.seed = 5;
		// eight buttons: the pairs A/B, E/F and G/H each collapse into one digit, A/B first
		level("Level20", () =>
		{
			foreach (char c in "CDEFGH")
				Level.button("Button" + c, c - 'A', -3, Level.wire("WireBUTTON_" + c, c - 'A', -1.5f));
			component<ANDGate>("ANDGate").output = Level.wire("W1", 0, 0);
			or("W1", "WireBUTTON_C", Level.wire("W2", 0, 0));
			or("W2", "WireBUTTON_D", Level.wire("W3", 0, 0));
			or("WireBUTTON_E", "WireBUTTON_F", Level.wire("W4", 0, 0));
			or("WireBUTTON_G", "WireBUTTON_H", Level.wire("W5", 0, 0));
			or("W4", "W5", Level.wire("W6", 0, 0));
			or("W3", "W6", find("OutputWire"));
		});
		Engine.Run(10);
		Assert.Equal(new[] { "Level20" }, loads);
		// the search's digits C, D, W1, W4, W5 expand to these buttons
		GameObject[] buttons = "CDABEFGH".Select(c => find("Button" + c)).ToArray();
		AlternateLevelRandomizer randomizer = find("AlternateLevelRandomizer(Clone)").GetComponent<AlternateLevelRandomizer>();
		string field(string name) => (string)typeof(AlternateLevelRandomizer).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(randomizer);
		string start = field("finalInputs"), solution = field("solution");
		Assert.Equal(start, string.Concat(buttons.Select(button => button.GetComponent<PowerButton>().isOn ? "1" : "0")));
		Assert.False(EndSign.isOn);
		for (int i = 0; i < buttons.Length; i++)
			if (start[i] != solution[i])
				Engine.Click(buttons[i]);
		Engine.Run(4);
		Assert.Equal(3, GameScores.currentLevelScores["Endless Mode"]);
	}

	[Fact]
	public void EndSignWinsOnlyAfterThirteenSteadyFrames()
	{
		level();
		GameObject output = find("OutputWire");
		output.SendMessage("setOn");
		// Twelve frames at 60 fps are not enough; the thirteenth turns the sign on.
		Engine.Run(12 / 60f);
		Assert.False(EndSign.isOn);
		Engine.Frame(1 / 60f);
		Assert.True(EndSign.isOn);

		level();
		output = find("OutputWire");
		output.SendMessage("setOn");
		Engine.Run(6 / 60f);
		// A single frame off restarts the count, so after the break twelve steady frames again
		// fail and the thirteenth wins.
		output.SendMessage("setOff");
		Engine.Frame(1 / 60f);
		output.SendMessage("setOn");
		Engine.Run(12 / 60f);
		Assert.False(EndSign.isOn);
		Engine.Frame(1 / 60f);
		Assert.True(EndSign.isOn);
	}

	[Fact]
	public void RatingFollowsTheStarThresholdsAndOnlyTheBestScoreIsKept()
	{
		level();
		GameObject rating = find("RatingDisplay");
		int rate(int moves)
		{
			MoveCounter.numMoves = moves;
			rating.SendMessage("displayRating");
			return (int)GameScores.currentLevelScores["Level 1"];
		}
		// Five moves rate 1, four rate 2 and two rate 3. A later five-move rating still leaves 3,
		// and Clear followed by Load brings 3 back from the save.
		Assert.Equal(1, rate(5));
		Assert.Equal(2, rate(4));
		// Level.stars() shows one star after 1.6 s and two after 3.1 s in all.
		Engine.Run(1.6f);
		Assert.Equal(1, Level.stars());
		Engine.Run(1.5f);
		Assert.Equal(2, Level.stars());
		Assert.Equal(3, rate(2));
		Assert.Equal(3, rate(5));
		GameScores.currentLevelScores.Clear();
		GameScores.scores.Load();
		Assert.Equal(3, GameScores.currentLevelScores["Level 1"]);
	}

	[Fact]
	public void SaveFileHoldingAnotherTypeIsRefused()
	{
		Level.make("GameScores").AddComponent<GameScores>();
		Engine.Run(0.1f);
		// An ArrayList is stored as a score, and loading the saved file is expected to throw a
		// SerializationException.
		GameScores.currentLevelScores["Level 1"] = new System.Collections.ArrayList { 2 };
		GameScores.scores.Save();
		Assert.Throws<SerializationException>(() => GameScores.scores.Load());
	}

	[Fact]
	public void LevelsFollowEachOtherAndLevelOneStartsWithTheTutorial()
	{
		level("Level7");
		LevelIndex.advanceLevel();
		Engine.Frame(1 / 60f);
		// Level135 is loaded directly, and advancing from it goes to ClassicComplete.
		Application.LoadLevel("Level135");
		Engine.Run(0.1f);
		LevelIndex.advanceLevel();
		Engine.Frame(1 / 60f);
		Assert.Equal(new[] { "Level7", "Level8", "Level135", "ClassicComplete" }, loads);

		clean();
		void clickLevelOne()
		{
			Level.camera();
			Level.fader();
			GameObject button = levelButton();
			button.GetComponent<LevelSelectButton>().setupButton(new Vector3(0, 0, -1), 1);
			Engine.Run(0.1f);
			Engine.Click(button);
			Engine.Run(1);
		}
		clickLevelOne();
		// The first click goes to StartTutorial; once Level 1 has a score, the same click loads
		// Level1 directly.
		GameScores.currentLevelScores["Level 1"] = 1;
		clickLevelOne();
		Assert.Equal(new[] { "StartTutorial", "Level1" }, loads);
	}

	[Fact]
	public void WiresTakeTheirCurrentIconsFromThePoolAndGiveThemBack()
	{
		Level.camera();
		Level.pool();
		GameObject wire = Level.wire("Wire", 0, 0);
		Engine.Run(0.1f);
		wire.SendMessage("setOn");
		CurrentIcon[] icons = wire.GetComponentsInChildren<CurrentIcon>();
		// setOn gives the wire three icon children and setOff removes them all; the next setOn
		// brings back the same three, so they come from the pool and return to it.
		Assert.Equal(3, icons.Length);
		wire.SendMessage("setOff");
		Assert.Empty(wire.GetComponentsInChildren<CurrentIcon>());
		wire.SendMessage("setOn");
		Assert.Equal(new HashSet<CurrentIcon>(icons), new HashSet<CurrentIcon>(wire.GetComponentsInChildren<CurrentIcon>()));
		// each runs up its third of the wire at 0.5 x (1/3) / 0.3 units a second
		float[] before = System.Array.ConvertAll(icons, icon => icon.transform.position.y);
		Engine.Run(0.5f);
		for (int i = 0; i < icons.Length; i++)
			Assert.Equal(before[i] + 0.5f * 0.5f / 0.9f, icons[i].transform.position.y, 2);
	}

	[Fact]
	public void EventCallbacksRunInOrderUntilUnregisteredOrReset()
	{
		List<string> calls = new List<string>();
		EventCallback first = data => calls.Add("first"), second = data => calls.Add("second");
		EventManager.registerForEvent(EventType.MoveMade, first);
		EventManager.registerForEvent(EventType.MoveMade, second);
		// Callbacks run in registration order: first and second, then only second, then none. The
		// re-registered first is dropped by resetEvents, so the last trigger adds nothing.
		EventManager.triggerEvent(EventType.MoveMade);
		EventManager.unregisterForEvent(EventType.MoveMade, first);
		EventManager.triggerEvent(EventType.MoveMade);
		EventManager.unregisterForEvent(EventType.MoveMade, second);
		EventManager.triggerEvent(EventType.MoveMade);
		EventManager.registerForEvent(EventType.MoveMade, first);
		EventManager.resetEvents();
		EventManager.triggerEvent(EventType.MoveMade);
		Assert.Equal(new[] { "first", "second", "second" }, calls);
	}
}
