/*
 * Generates and checks a random logic-gate puzzle in the loaded scene, and loads another random
 * level whenever the layout has no solution, starts already solved, or takes too long. randomize
 * swaps every gate for a random AND, OR or XOR. A later Update rescans the scene, maps each wire
 * to the part driving it, and starts checkForSolution. That coroutine works backward from the end
 * sign, which needs all its wires on, through generateNewSolutionsForGate and
 * generateNewSolutionsForSwitch until only button wires are left. inputCheckRoutine then picks
 * random button start states and forward-simulates them with checkIfSolved until it finds one that
 * is not already a win. Update acts on the flags these coroutines set, keeps a failure count in
 * PlayerPrefs, and hides a persistent loading bar once the level passes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelRandomizer : MonoBehaviour
{
    /// <summary>
    /// Objects found by the "Gate" tag; randomizeGates replaces the array with the newly
    /// instantiated gates.
    /// </summary>
    GameObject[] gates;
    GameObject[] inputs;
    GameObject[] inverters;
    /// <summary>
    /// Filled from the same "InputButton" tag as inputs; createTransformList puts only objects
    /// named exactly "TwoWaySwitch" into allSwitches but counts every entry.
    /// </summary>
    GameObject[] switches;
    /// <summary>
    /// Gates followed by inverters, rebuilt by createTransformList; checkIfSolved works on a clone
    /// so this list stays whole.
    /// </summary>
    ArrayList allTransformObjects;
    ArrayList allSwitches;

    /// <summary>
    /// Requirement tables whose every key names a BUTTON wire; checkForSolution stops as soon as
    /// this holds one, and compareTables may also add to it.
    /// </summary>
    ArrayList finishedSolutions;
    GameObject endSign;
    GameObject[] endWires;

    /// <summary>
    /// Static so it outlives this component; set true once the level has passed both checks.
    /// </summary>
    public static bool startFade = false;
    int iterations = 0;
    int randomizationsAttempted = 0;
    /// <summary>
    /// Button name mapped to the start state picked by randomizeInputs.
    /// </summary>
    Hashtable inputList;
    bool startRandomize = false;
    int frames = 0;
    bool randomizing = false;
    bool randomizationFinished = false;
    bool checkingComplete = false;
    bool solutionFound = false;
    bool inputCheckComplete = false;
    bool inputsFound = false;
    /// <summary>
    /// Seconds since Start; Update uses it for the 8-second timeout and for the 1.2-second minimum
    /// before the level is shown.
    /// </summary>
    float elapsedTime;
    /// <summary>
    /// Maps each output wire name to the gate, inverter or switch that drives it, so the backward
    /// search can find which part to expand for a required wire.
    /// </summary>
    Hashtable gateTable;
    Hashtable switchTable;
    /// <summary>
    /// Keyed by a requirement table's GetHashCode, which Hashtable does not override, so each entry
    /// belongs to one table instance; the value holds the output states chosen for a switch and is
    /// copied to every table derived from that one.
    /// </summary>
    Hashtable switchWireTable;
    /// <summary>
    /// Static and kept across scene loads with DontDestroyOnLoad, so every generated level reuses
    /// the same bar instead of creating a new one.
    /// </summary>
    public static GameObject loadingBar;
    /// <summary>
    /// Scale of the bar when it was first created, so a later level rescales from it rather than
    /// multiplying by 1.42 again.
    /// </summary>
    private static Vector3 initialScale;
    /// <summary>
    /// Count of consecutive failed generations, stored in PlayerPrefs; any value of 1 or more
    /// narrows the next random level to Level7 through Level39.
    /// </summary>
    int numFailures;
	// Use this for initialization
	void Start () {
        elapsedTime = 0;
		switchWireTable = new Hashtable ();
		// Only the first level creates the bar; it is placed at world (0, -3, -7) and then
		// parented to the main camera so it follows the view.
		if (loadingBar == null) {
			loadingBar = (GameObject)Instantiate (Resources.Load ("LoadingBar"));
			loadingBar.SetActive (true);
			loadingBar.transform.position = new Vector3 (0, -3f, -7f);
			initialScale = loadingBar.transform.localScale;
			loadingBar.transform.parent = Camera.main.gameObject.transform;
			// A global scale of exactly 1.9 enlarges the bar by 1.42; any other value resets it to
			// unit scale.
			if(ConfigInfo.globalScaleUp == 1.9f)
			{
				loadingBar.transform.localScale *= 1.42f;
			}
			else
			{
				loadingBar.transform.localScale = new Vector3 (1, 1, 1);
			}
			DontDestroyOnLoad (loadingBar);
		} else {
			if(ConfigInfo.globalScaleUp == 1.9f)
			{
				loadingBar.transform.localScale = initialScale * 1.42f;
			} else
			{
				loadingBar.transform.localScale = new Vector3 (1, 1, 1);
			}

			loadingBar.SetActive (true);
		}
		// GetInt returns 0 for a missing key, so a first run starts with the wide level range.
		numFailures = PlayerPrefs.GetInt ("NumFailures");
	}

	// Update is called once per frame
	void Update ()
	{

	   
		// Runs once after randomizeGates sets startRandomize, and only from the second Update on
		// (frames starts at 0); the rescan makes the lists hold the new gate instances before the
		// backward search starts and the sign is locked.
		if (startRandomize && frames >= 1) {
			getGatesList ();
			createTransformList ();
			StartCoroutine (checkForSolution ());
			startRandomize = false;
			endSign.SendMessage ("lockSign");
	 
		}
		// Set by checkForSolution; on success the button start states are chosen next, otherwise
		// the failure count grows and another level loads, from Level7–Level39 after an earlier
		// failure or from Level7–Level79 otherwise.
		if (checkingComplete) {
			if (solutionFound) {
				checkingComplete = false;

				StartCoroutine (inputCheckRoutine ());
			} else {
				endSign.SendMessage ("unlockSign");

				PlayerPrefs.SetInt ("NumFailures",numFailures + 1);
				if (numFailures >= 1) {
					loadRandomLevel (40);
				} else {
					loadRandomLevel (80);
				}
			}
		}
		if (inputCheckComplete) {
			if (inputsFound) {

				// Holds the reveal until 1.2 seconds have passed even when the inputs were found
				// quickly; clearing inputCheckComplete stops this block from running again.
				if (elapsedTime > 1.2f) {
                    endSign.SendMessage("unlockSign");
                    inputCheckComplete = false;
					startFade = true;
					loadingBar.SetActive (false);
					PlayerPrefs.SetInt ("NumFailures",0);
				}
			} else {
				// Every tried start state already lit the end sign, so the level is dropped; upper
				// bounds of 40 and 65 give Level7–39 or Level7–64.
				PlayerPrefs.SetInt ("NumFailures",numFailures + 1);
				if (numFailures >= 1) {
					loadRandomLevel (40);
				} else {
					loadRandomLevel (65);
				}
			}
		}
		elapsedTime += Time.deltaTime;
		// If the backward search has not succeeded within 8 seconds the level is abandoned; this
		// check repeats every frame until the load takes effect.
		if(elapsedTime > 8 && !solutionFound)
		{
			PlayerPrefs.SetInt ("NumFailures",numFailures + 1);
			loadRandomLevel(40);
		}
		frames++;
	}

	/// <summary>
	/// Chooses button start states that do not already solve the level: each frame it randomizes
	/// the buttons, maps each button's first output wire to its state, and forward-simulates with
	/// checkIfSolved.
	/// </summary>
	public IEnumerator inputCheckRoutine ()
	{
		getGatesList ();
		createTransformList ();

		bool instantWin = true;
		int iter = 0;
		Hashtable wireTable = new Hashtable ();
		while (instantWin) {
			if (!inputsFound) {
				randomizeInputs ();
				wireTable.Clear ();
				foreach (GameObject go in inputs) {
					if (go.name.Contains ("Button")) {
						// The simulation works on wire names, so each button's state is keyed by
						// the wire it drives, not by the button itself.
						wireTable.Add (go.GetComponent<PowerButton> ().outputArray [0].name, inputList [go.name]);
					}
				}
				
				instantWin = checkIfSolved (wireTable);
				// A start state that is not already a win is accepted, and Update takes over from
				// here.
				if (!instantWin) {
					inputsFound = true;
					inputCheckComplete = true;
				}
				iter++;
				// After seven tries that all solve the level at once, failure is reported; iter is
				// incremented before this test, so it is 7 after the seventh try.
				if (iter > 6 && instantWin) {
					inputsFound = false;
					inputCheckComplete = true;
				}
			}
			yield return null;
		}

	}

	/// <summary>
	/// Entry point for a new layout: fills the lists and swaps the gates, then leaves the search to
	/// Update through startRandomize.
	/// </summary>
	public void randomize ()
	{
		getGatesList ();
		randomizeGates ();
		randomizing = true;
	}

	void randomizeInputs ()
	{
		inputList = new Hashtable ();
		foreach (GameObject go in inputs) {
			if (go.name.Contains ("Button")) {
				// Random.Range with ints excludes the top value, giving 0–9, so only 9 turns a
				// button on: about one button in ten starts on.
				int r = Random.Range (0, 10);
				PowerButton pb = go.GetComponent<PowerButton> ();
				if (r > 8) {
					pb.setStartState (true);
					inputList [pb.name] = true;
				} else {
					pb.setStartState (false);
					inputList [pb.name] = false;
				}
			}
		}
	}

	/// <summary>
	/// Forward-simulates the circuit from the button wires and returns true when every end-sign
	/// wire is on. Each pass resolves at most one gate whose two inputs are known and at most one
	/// switch whose input is known, then checks the end wires. Once all end wires are known, any
	/// wire that is off makes the result false.
	/// </summary>
	bool checkIfSolved (Hashtable startWires)
	{
		GameObject[] endWires = endSign.GetComponent<EndSign> ().inputs;
		bool solutionFound = true;
		Hashtable wireTable = (Hashtable)startWires.Clone ();
		ArrayList switchesWithoutStart = new ArrayList ();
		switchesWithoutStart.AddRange (allSwitches);
		// Clones keep the shared lists intact, because parts are removed from these copies as they
		// are evaluated.
		ArrayList allTransformWithoutStart = (ArrayList)allTransformObjects.Clone ();
		bool endReached = false;
		int breakoutCounter = 0;
		while (!endReached) {
			foreach (GameObject go in allTransformWithoutStart) {
				string input1 = getValueForGate (go, "Input1");
				string input2 = getValueForGate (go, "Input2");
				if (wireTable.ContainsKey (input1) && wireTable.ContainsKey (input2)) {
					ArrayList results = checkGateForResult (go, wireTable, input1, input2);
					wireTable [(string)results [0]] = (bool)results [1];
					allTransformWithoutStart.Remove (go);
					// Breaking right after Remove ends the foreach over the changed list and
					// limits each pass to one gate.
					break;
				}
			}

			foreach (GameObject sw in switchesWithoutStart) {
				if (sw.name.Contains ("Switch")) {
					string input = getValueForSwitch (sw, "Input");

					if (wireTable.ContainsKey (input)) {
						// An on input drives output one on and output two off; an off input turns
						// both outputs off.
						if ((bool)wireTable [input]) {
							TwoWaySwitch twoSw = sw.GetComponent<TwoWaySwitch> ();
							wireTable [twoSw.outputOne.name] = true;
							wireTable [twoSw.outputTwo.name] = false;
						} else {
							TwoWaySwitch twoSw = sw.GetComponent<TwoWaySwitch> ();
							wireTable [twoSw.outputOne.name] = false;
							wireTable [twoSw.outputTwo.name] = false;
						}
						// A switch is removed once its input is known, so it is resolved only once and
						// an unknown one waits for a later pass.
						switchesWithoutStart.Remove (sw);
						break;
					}
				}

			}
			// allEndWires is false while any end wire is still unknown; allOn is false once a
			// known end wire is off.
			bool allEndWires = true;
			bool allOn = true;
			foreach (GameObject go in endWires) {
				if (wireTable.ContainsKey (go.name)) {
					if (!(bool)wireTable [go.name]) {
						allOn = false;
					}
				} else {
					allEndWires = false;
				}
			}
			if (allEndWires && !allOn) {
				return false;
			} else if (allEndWires && allOn) {
				return true;
			}
			// On the 152nd pass without every end wire known, the result counts as solved, which
			// makes inputCheckRoutine try another start state.
			if (breakoutCounter > 150) {
				return true;
			}
			breakoutCounter++;
		}
		return solutionFound;
	}

	/// <summary>
	/// Returns a list whose first item is the gate's output wire name and whose second item is the
	/// value it computes. When the gate's rule holds, true is added before the trailing false, so
	/// index 1 is true; otherwise index 1 is false. Example: an AND gate with inputs true and false
	/// gives [out, false].
	/// </summary>
	ArrayList checkGateForResult (GameObject gate, Hashtable wireTable, string input1, string input2)
	{
		ArrayList results = new ArrayList ();
		bool input1Val = (bool)wireTable [input1];
		bool input2Val = (bool)wireTable [input2];
		if (gate.name.Contains ("AND")) {
			results.Add (gate.GetComponent<ANDGate> ().output.name);
			if (input1Val && input2Val) {
				results.Add (true);
			}
		} else if (gate.name.Contains ("XOR")) {
			// XOR must be tested before OR because every name containing XOR also contains OR.
			results.Add (gate.GetComponent<XORGate> ().output.name);
			if ((input1Val && !input2Val)
			    || (input2Val && !input1Val)) {
				results.Add (true);
			}
		} else if (gate.name.Contains ("OR")) {
			results.Add (gate.GetComponent<ORGate> ().output.name);
			if (input1Val || input2Val) {
				results.Add (true);
			}
		} else if (gate.name.Contains ("Inverter")) {
			results.Add (gate.GetComponent<Inverter> ().output.name);
			// An inverter reads only input1; getValueForGate returns its single input for both
			// input slots.
			if (!input1Val) {
				results.Add (true);
			}
		}
		results.Add (false);
		return results;
	}

	/// <summary>
	/// Starts the backward search without randomizing; gateTable, allSwitches and endSign must
	/// already be filled by getGatesList and createTransformList.
	/// </summary>
	public void check ()
	{
		StartCoroutine (checkForSolution ());
	}

	/// <summary>
	/// Random.Range excludes the upper bound, so this loads one of Level7 through Level83 by scene
	/// name.
	/// </summary>
	public static void loadRandomLevel ()
	{
		int level = Random.Range (7, 84);
		string levelToLoad = "Level" + level.ToString ();
		Application.LoadLevel (levelToLoad);
	}

	public static void loadRandomLevel (int upperRange)
	{
		// Loads Level7 up to Level(upperRange - 1); for example, 40 gives Level7–Level39.
		int level = Random.Range (7, upperRange);
		string levelToLoad = "Level" + level.ToString ();
		Application.LoadLevel (levelToLoad);
	}

	/// <summary>
	/// Rescans the scene by tag and name; it must run before createTransformList so the arrays hold
	/// the current objects.
	/// </summary>
	void getGatesList ()
	{
		gates = GameObject.FindGameObjectsWithTag ("Gate");
		inputs = GameObject.FindGameObjectsWithTag ("InputButton");
		inverters = GameObject.FindGameObjectsWithTag ("Inverter");
		switches = GameObject.FindGameObjectsWithTag ("InputButton");
		endSign = GameObject.Find ("EndSign");
	}

	/// <summary>
	/// Builds allTransformObjects, allSwitches and gateTable from the arrays filled by
	/// getGatesList, then reports a move count to the LevelManager.
	/// </summary>
	void createTransformList ()
	{
		gateTable = new Hashtable ();
		switchTable = new Hashtable ();
		int numSwitches = 0;
		int totalNum = 0;
		allTransformObjects = new ArrayList ();
		allSwitches = new ArrayList ();
		foreach (GameObject gate in gates) {
			allTransformObjects.Add (gate);
			string output = getValueForGate (gate, "Output");
			gateTable [output] = gate;
		}
		foreach (GameObject gate in inverters) {
			allTransformObjects.Add (gate);
			string output = getValueForGate (gate, "Output");
			gateTable [output] = gate;
		}
		foreach (GameObject switchObj in switches) {
			if (switchObj.name.Equals ("TwoWaySwitch")) {
				allSwitches.Add (switchObj);
				string output1 = getValueForSwitch (switchObj, "Output1");
				string output2 = getValueForSwitch (switchObj, "Output2");
				gateTable [output1] = switchObj;
				gateTable [output2] = switchObj;
			}
			// Counts every object in switches, not only the ones added to allSwitches.
			numSwitches++;
		}
		// The allowed moves grow with that count: for 5 objects, 5 + 1 + ceil(5 / 4) = 5 + 1 + 2 =
		// 8.
		totalNum = numSwitches + 1 + Mathf.CeilToInt (numSwitches / 4.0f);
		LevelManager lm = GameObject.Find ("LevelManager").GetComponent<LevelManager> ();
		lm.setMoves (numSwitches, totalNum);
	}

	/// <summary>
	/// Replaces each gate with a new AND, OR or XOR at equal odds (Random.Range(1, 4) gives 1–3),
	/// keeping its position and wire references.
	/// </summary>
	void randomizeGates ()
	{
		GameObject[] newRandomizedGatesList = new GameObject[gates.Length];
		int i = 0;
		foreach (GameObject gate in gates) {
			int gateType = Random.Range (1, 4);
			GameObject newGate;

			if (gateType == 1) {
				newGate = (GameObject)Instantiate (Resources.Load ("ANDGate"));
				changeGate (gate, newGate, "AND");
			} else if (gateType == 2) {
				newGate = (GameObject)Instantiate (Resources.Load ("ORGate"));
				changeGate (gate, newGate, "OR");
			} else {
				newGate = (GameObject)Instantiate (Resources.Load ("XORGate"));
				changeGate (gate, newGate, "XOR");
			}
			newRandomizedGatesList [i] = newGate;
			i++;
		}

		gates = newRandomizedGatesList;

		randomizing = false;
		// Hands the search to Update, which runs it on a later frame.
		startRandomize = true;
	}

	/// <summary>
	/// Copies the old gate's position and wire references onto the new gate, then destroys the old
	/// gate.
	/// </summary>
	void changeGate (GameObject oldGate, GameObject newGate, string newGateType)
	{
		newGate.transform.position = oldGate.transform.position;
		GameObject input1 = null;
		GameObject input2 = null;
		GameObject output = null;
		// The old gate's type is matched by exact name against ANDGate, ORGate and XORGate.
		if (oldGate.name.Equals ("ANDGate")) {
			ANDGate oldGateProps = oldGate.GetComponent<ANDGate> ();
			input1 = oldGateProps.inputOne;
			input2 = oldGateProps.inputTwo;
			output = oldGateProps.output;
		} else if (oldGate.name.Equals ("ORGate")) {
			ORGate oldGateProps = oldGate.GetComponent<ORGate> ();
			input1 = oldGateProps.inputOne;
			input2 = oldGateProps.inputTwo;
			output = oldGateProps.output;
		} else if (oldGate.name.Equals ("XORGate")) {
			XORGate oldGateProps = oldGate.GetComponent<XORGate> ();
			input1 = oldGateProps.inputOne;
			input2 = oldGateProps.inputTwo;
			output = oldGateProps.output;
		}
		if (newGateType.Equals ("AND")) {
			ANDGate newGateProps = newGate.GetComponent<ANDGate> ();
			newGateProps.inputOne = input1;
			newGateProps.inputTwo = input2;
			newGateProps.output = output;
		} else if (newGateType.Equals ("OR")) {
			ORGate newGateProps = newGate.GetComponent<ORGate> ();
			newGateProps.inputOne = input1;
			newGateProps.inputTwo = input2;
			newGateProps.output = output;
		} else if (newGateType.Equals ("XOR")) {
			XORGate newGateProps = newGate.GetComponent<XORGate> ();
			newGateProps.inputOne = input1;
			newGateProps.inputTwo = input2;
			newGateProps.output = output;
		}
		// Unity defers Destroy until the end of the frame, so the old gate can still be found by
		// tag during this frame.
		Destroy (oldGate);
	}

	/// <summary>
	/// Backward search from the goal. It starts from a table that requires every end-sign wire on,
	/// then repeatedly takes the first table in solutionSet and replaces one required non-button
	/// wire with requirements on the inputs of the part driving it. Children that do not conflict
	/// and are not duplicates are queued. A table with only BUTTON keys left is a finished
	/// solution, and having one ends the search.
	/// </summary>
	IEnumerator checkForSolution ()
	{
		//Do the actual solutioning here
		List<Hashtable> solutionSet = new List<Hashtable> ();
		finishedSolutions = new ArrayList ();
		Hashtable firstSolution = new Hashtable ();
		GameObject[] endSignInputs = endSign.GetComponent<EndSign> ().inputs;
		endWires = endSignInputs;
		foreach (GameObject go in endSignInputs) {
			firstSolution.Add (go.name, true);
		}
		solutionSet.Add (firstSolution);
		bool endReached = false;
		int i = 0;
		while (!endReached) {
			Hashtable currentSolution = solutionSet [0];
			bool newSolutionsFound = false;
			int index = 0;
			// Per pass, only the first non-button wire that yields new tables is expanded; wires
			// that yield nothing are skipped and the next key is tried.
			foreach (string wire in currentSolution.Keys) {

				if (!wire.Contains ("BUTTON")) {
                    List<Hashtable> newSolutions = findNewSolutions(currentSolution, wire, index);
                    if (newSolutions.Count > 0)
                    {
                        foreach (Hashtable newSolution in newSolutions)
                        {
                            if (checkIfNoDuplicates(solutionSet, newSolution))
                            {
				                // compareTables, called through checkIfNoDuplicates, may have just
				                // recorded a finished table, so success is flagged for Update at
				                // once.
				                if (finishedSolutions.Count > 0) {
					                checkingComplete = true;
					                solutionFound = true;
					               
				                }
							newSolutionsFound = true;
                            solutionSet.Add(newSolution);
                            // Carries any remembered switch output states from the parent table to
                            // the child.
                            if (switchWireTable.ContainsKey(currentSolution.GetHashCode()))
                            {
                                switchWireTable[newSolution.GetHashCode()] = switchWireTable[currentSolution.GetHashCode()];
                            }
                        }
                    }
                        // The expanded table is dropped even when every child was a duplicate; the
                        // break also stops iterating the keys of the table just removed.
                        solutionSet.Remove(currentSolution);
                        break;
                    }

				}
			}
			// No wire could be expanded: the table is kept as finished only if every remaining key
			// contains BUTTON, and either way it leaves the queue.
			if (!newSolutionsFound) {
				bool finalSolution = true;
				foreach (string key in currentSolution.Keys) {
					if (!key.Contains ("BUTTON")) {
						finalSolution = false;
					}
				}
				if (finalSolution) {
					finishedSolutions.Add (currentSolution);
				}
				solutionSet.Remove (currentSolution);
			}
			// Stops on pass 40002, when the queue is empty, or once a finished table exists.
			if (i > 40000 || solutionSet.Count == 0 || finishedSolutions.Count > 0) {
				endReached = true;
			}
			i++;
            index++;
			// Yields every 50 passes so frames keep advancing and Update can enforce the timeout.
			if (i % 50 == 0) {
				yield return null;
			}
		}
		if (finishedSolutions.Count > 0) {
			checkingComplete = true;
			solutionFound = true;
		} else {
			checkingComplete = true;
			solutionFound = false;
		}
	}

	void printSolutionSets (ArrayList solutionSet)
	{
		foreach (Hashtable ht in solutionSet) {
			foreach (string wire in ht.Keys) {
			}
		}
	}

	void printSingleSolution (Hashtable singleSolution)
	{
		foreach (string wire in singleSolution.Keys) {
		}
	}

	/// <summary>
	/// Counts frame time up to 5 seconds; after that, each frame loads a level from Level7–Level49
	/// while either check is unfinished, and the routine ends once both succeed. The local
	/// elapsedTime hides the field.
	/// </summary>
	IEnumerator timeMonitor ()
	{
		float elapsedTime = 0;
		while (true) {
			if (elapsedTime > 5) {
				if (!solutionFound || !inputsFound) {
					loadRandomLevel (50);
				}
			}
			if (elapsedTime < 5) {
				elapsedTime += Time.deltaTime;
			}
			if (solutionFound && inputsFound) {
				yield break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Returns false if newSolution matches any queued table other than the first, which is the
	/// table being expanded; matching uses compareTables, so it is a subset test. Once
	/// finishedSolutions has an entry, it returns true without comparing further.
	/// </summary>
	bool checkIfNoDuplicates (List<Hashtable> currentSolutionSet, Hashtable newSolution)
	{
		bool match = false;
		int i = 0;
		foreach (Hashtable ht in currentSolutionSet) {
			match = false;
			if (i != 0) {
				if (compareTables (newSolution, ht)) {
					return false;
				}
			}
			// compareTables may have just added a finished table, so the rest of the queue is not
			// compared.
			if (finishedSolutions.Count > 0) {
                return true;
			}
			i++;
		}
        return true;
	}

	/// <summary>
	/// Returns true when every key of tableOne is in tableTwo with an equal value; tableTwo may
	/// have extra keys. As a side effect, a tableOne whose keys all contain BUTTON is added to
	/// finishedSolutions whether or not the tables match.
	/// </summary>
	bool compareTables (Hashtable tableOne, Hashtable tableTwo)
	{
		bool diff = true;
		bool final = true;
		foreach (string key in tableOne.Keys) {
            if ((diff && !tableTwo.ContainsKey (key)) || !object.Equals (tableOne [key], tableTwo [key])) {
				diff = false;
			}
			if (final && !key.Contains ("BUTTON")) {
				final = false;
			}
			// Stops early once a mismatch is found and a non-button key has ruled out the side
			// effect.
			if (!diff && !final) {
                            return false;
			}
		}
		if (final) {
            finishedSolutions.Add (tableOne);
		}
        return diff; //same tables, match
	}

    /// <summary>
    /// Finds the part driving currentWire and returns the tables that replace its requirement. A
    /// wire driven by a gate or inverter goes to generateNewSolutionsForGate. A switch output is
    /// expanded only when the table also requires the switch's other output, or when
    /// switchWireTable holds both output states of that switch for this table. Otherwise the list
    /// stays empty and the caller tries another wire.
    /// </summary>
    List<Hashtable> findNewSolutions(Hashtable currentSolution, string currentWire, int index)
    {
        List<Hashtable> newSolution = new List<Hashtable>();

        bool switchStart = false;
        if (gateTable.ContainsKey(currentWire))
        {
            GameObject gate = (GameObject)gateTable[currentWire];
            if (!gate.name.Contains("Switch"))
            {
                newSolution = generateNewSolutionsForGate(gate, currentSolution, (bool)currentSolution[currentWire]);
                switchStart = true;
            }
        }
        //If they havent been added already...
        bool found = false;
        if (!switchStart)
        {
            // Every switch is checked in turn and a later match overwrites newSolution, so the
            // last matching switch wins.
            foreach (GameObject sw in allSwitches)
            {
                TwoWaySwitch twoSw = sw.GetComponent<TwoWaySwitch>();
                if (getValueForSwitch(sw, "Output1").Equals(currentWire) && currentSolution.ContainsKey(twoSw.outputTwo.name))
                {
                    newSolution = generateNewSolutionsForSwitch(sw, currentSolution, (bool)currentSolution[currentWire], true, false);
                }
                else if (getValueForSwitch(sw, "Output2").Equals(currentWire) && currentSolution.ContainsKey(twoSw.outputOne.name))
                {
                    newSolution = generateNewSolutionsForSwitch(sw, currentSolution, (bool)currentSolution[currentWire], false, false);
                }
                else if(switchWireTable.ContainsKey(currentSolution.GetHashCode()))
                {
                    // The recorded states apply only if they cover both outputs of this switch.
                    Hashtable previousTable = (Hashtable)switchWireTable[currentSolution.GetHashCode()];
                    if(previousTable.ContainsKey(twoSw.outputOne.name) && previousTable.ContainsKey(twoSw.outputTwo.name))
                    {
                        if (getValueForSwitch(sw, "Output1").Equals(currentWire))
                        {
                            newSolution = generateNewSolutionsForSwitch(sw, currentSolution, (bool)currentSolution[currentWire], true, true);

                        }
                        else if (getValueForSwitch(sw, "Output2").Equals(currentWire))
                        {
                            newSolution = generateNewSolutionsForSwitch(sw, currentSolution, (bool)currentSolution[currentWire], false, true);
                        }
                    }
                }
                else
                {
                    found = true;
                }
            }
        }
        return newSolution;
    }

    /// <summary>
    /// Turns a required switch output into requirements on the switch. With previous set, the wire
    /// is checked against the output states recorded for this table: a match drops the wire from
    /// the table, and a mismatch yields nothing. Otherwise both output requirements are replaced by
    /// a requirement on the input, the chosen output pair is recorded in switchWireTable under the
    /// new table, and a combination that cannot occur yields nothing.
    /// </summary>
    List<Hashtable> generateNewSolutionsForSwitch(GameObject currentSwitch, Hashtable currentSolution, bool desiredState, bool isOutputOne, bool previous)
    {
        TwoWaySwitch twoSw = currentSwitch.GetComponent<TwoWaySwitch>();
        Hashtable newSolution = (Hashtable)currentSolution.Clone();
        Hashtable newSwitchOutputTable;
        List<Hashtable> newSwitchList = new List<Hashtable>();
        if (previous && switchWireTable.ContainsKey(currentSolution.GetHashCode()))
        {
            //Support the Switch where it was original sorted by only one or another output state (i.e. only spit one way)
            newSwitchOutputTable = (Hashtable)switchWireTable[currentSolution.GetHashCode()];
            // Both keys exist because findNewSolutions checked that the record covers both
            // outputs.
            bool o1orig = (bool)newSwitchOutputTable[twoSw.outputOne.name];
            bool o2orig = (bool)newSwitchOutputTable[twoSw.outputTwo.name];

            if (isOutputOne)
            {
                if (desiredState)
                {
                    if (o1orig)
                    {
                        newSolution.Remove(twoSw.outputOne.name);
                        newSwitchList.Add(newSolution);
                    }
                }
                else
                {
                    if (!o1orig)
                    {
                        newSolution.Remove(twoSw.outputOne.name);
                        newSwitchList.Add(newSolution);
                    }
                }
            }
            else
            {
                if (desiredState)
                {
                    if (o2orig)
                    {
                        newSolution.Remove(twoSw.outputTwo.name);
                        newSwitchList.Add(newSolution);
                    }
                }
                else
                {
                    if (!o2orig)
                    {
                        newSolution.Remove(twoSw.outputTwo.name);
                        newSwitchList.Add(newSolution);
                    }
                }
            }
        }
        else
        {
            //Check to see the original values of the switch
            bool o1orig = (bool)currentSolution[twoSw.outputOne.name];
            // Both outputs are required here, as findNewSolutions checked before calling.
            bool o2orig = (bool)currentSolution[twoSw.outputTwo.name];
            newSwitchOutputTable = new Hashtable();
            // Hashtable keeps one entry per key, so each loop removes at most once.
            while (newSolution.ContainsKey(twoSw.outputOne.name))
            {
                newSolution.Remove(twoSw.outputOne.name);
            }
            while (newSolution.ContainsKey(twoSw.outputTwo.name))
            {
                newSolution.Remove(twoSw.outputTwo.name);
            }
            if (isOutputOne)
            {
                if (desiredState)
                {
                    // Output one on needs output two off; if output two must also be on, no table
                    // is produced.
                    if (!o2orig)
                    {
                        newSwitchOutputTable.Add(twoSw.outputOne.name, true);
                        newSwitchOutputTable.Add(twoSw.outputTwo.name, false);
                        newSolution[twoSw.input.name] = true;
                        newSwitchList.Add(newSolution);
                    }
                }
                else
                {
                    if (o2orig)
                    {
                        newSwitchOutputTable.Add(twoSw.outputOne.name, false);
                        newSwitchOutputTable.Add(twoSw.outputTwo.name, true);
                        newSolution[twoSw.input.name] = true;
                        newSwitchList.Add(newSolution);
                    }
                    else
                    {
                        // Both outputs required off: the input must be off.
                        newSwitchOutputTable.Add(twoSw.outputOne.name, false);
                        newSwitchOutputTable.Add(twoSw.outputTwo.name, false);
                        newSolution[twoSw.input.name] = false;
                        newSwitchList.Add(newSolution);
                    }

                }
            }
            //This is when the desired wire is output two
            else
            {
                if (desiredState)
                {
                    if (!o1orig)
                    {
                        newSwitchOutputTable.Add(twoSw.outputOne.name, true);
                        newSwitchOutputTable.Add(twoSw.outputTwo.name, false);
                        newSolution[twoSw.input.name] = true;
                        newSwitchList.Add(newSolution);
                    }

                }
                else
                {
                    if (o1orig)
                    {
                        newSwitchOutputTable.Add(twoSw.outputOne.name, false);
                        newSwitchOutputTable.Add(twoSw.outputTwo.name, true);
                        newSolution[twoSw.input.name] = true;
                        newSwitchList.Add(newSolution);
                    }
                    else
                    {
                        newSwitchOutputTable.Add(twoSw.outputOne.name, false);
                        newSwitchOutputTable.Add(twoSw.outputTwo.name, false);
                        newSolution[twoSw.input.name] = false;
                        newSwitchList.Add(newSolution);
                    }
                }
            }
            // The record is stored under the new table's identity hash, so a later expansion of
            // that table, or of tables that inherit the record, can settle the other output.
            if (newSwitchList.Count > 0)
            {
                switchWireTable[newSolution.GetHashCode()] = newSwitchOutputTable;
            }
        }
        return newSwitchList;
    }

    /// <summary>
    /// Replaces the requirement on a gate's output wire with each input combination that gives the
    /// desired value, then keeps only the combinations that agree with wires the table already
    /// requires.
    /// </summary>
    List<Hashtable> generateNewSolutionsForGate(GameObject gate, Hashtable currentSolution, bool desiredState)
    {
        List<Hashtable> newSolutionSet = new List<Hashtable>();
        if (gate.name.Contains("ANDGate"))
        {

            ANDGate andGate = gate.GetComponent<ANDGate>();
            // For AND, the on case has one input combination and the off case has three.
            if (desiredState)
            {
                //Only one solution - set everything to true
                Hashtable trueTable = (Hashtable)currentSolution.Clone();
                trueTable.Remove(andGate.output.name);
                trueTable[andGate.inputOne.name] = true;
                trueTable[andGate.inputTwo.name] = true;
                newSolutionSet.Add(trueTable);
            }
            else
            {
                //Three solutions - transistor A true, transistor B true, and all false
                //Add to set of solutions

                Hashtable trueOneTable = (Hashtable)currentSolution.Clone();
                trueOneTable.Remove(andGate.output.name);
                trueOneTable[andGate.inputOne.name] = true;
                trueOneTable[andGate.inputTwo.name] = false;
                newSolutionSet.Add(trueOneTable);

                Hashtable trueTwoTable = (Hashtable)currentSolution.Clone();
                trueTwoTable.Remove(andGate.output.name);
                trueTwoTable[andGate.inputOne.name] = false;
                trueTwoTable[andGate.inputTwo.name] = true;
                newSolutionSet.Add(trueTwoTable);

                Hashtable falseTable = (Hashtable)currentSolution.Clone();
                falseTable.Remove(andGate.output.name);
                falseTable[andGate.inputOne.name] = false;
                falseTable[andGate.inputTwo.name] = false;
                newSolutionSet.Add(falseTable);
            }
        }
        else if (gate.name.Contains("XORGate"))
        {
            // XORGate is tested before ORGate because a name containing XORGate also contains
            // ORGate.
            XORGate xorGate = gate.GetComponent<XORGate>();
            if (desiredState)
            {
                //Two Solutions - One true transmitted, the other, second true transitted
                Hashtable firstPossibleSolution = (Hashtable)currentSolution.Clone();
                firstPossibleSolution.Remove(xorGate.output.name);
                firstPossibleSolution[xorGate.inputOne.name] = true;
                firstPossibleSolution[xorGate.inputTwo.name] = false;
                newSolutionSet.Add(firstPossibleSolution);
                Hashtable secondPossibleSolution = (Hashtable)currentSolution.Clone();
                secondPossibleSolution.Remove(xorGate.output.name);
                secondPossibleSolution[xorGate.inputOne.name] = false;
                secondPossibleSolution[xorGate.inputTwo.name] = true;
                newSolutionSet.Add(secondPossibleSolution);
            }
            else
            {
                //Two Solutions - All false, All true
                Hashtable trueSolution = (Hashtable)currentSolution.Clone();
                trueSolution.Remove(xorGate.output.name);
                trueSolution[xorGate.inputOne.name] = true;
                trueSolution[xorGate.inputTwo.name] = true;
                newSolutionSet.Add(trueSolution);
                Hashtable falseSolution = (Hashtable)currentSolution.Clone();
                falseSolution.Remove(xorGate.output.name);
                falseSolution[xorGate.inputOne.name] = false;
                falseSolution[xorGate.inputTwo.name] = false;
                newSolutionSet.Add(falseSolution);
            }
        }
        else if (gate.name.Contains("ORGate"))
        {
            ORGate orGate = gate.GetComponent<ORGate>();
            if (desiredState)
            {
                //Three solutions - all true, true/false, false/true
                Hashtable firstPossibleSolution = (Hashtable)currentSolution.Clone();
                firstPossibleSolution.Remove(orGate.output.name);
                firstPossibleSolution[orGate.inputOne.name] = true;
                firstPossibleSolution[orGate.inputTwo.name] = true;
                newSolutionSet.Add(firstPossibleSolution);
                Hashtable secondPossibleSolution = (Hashtable)currentSolution.Clone();
                secondPossibleSolution.Remove(orGate.output.name);
                secondPossibleSolution[orGate.inputOne.name] = true;
                secondPossibleSolution[orGate.inputTwo.name] = false;
                newSolutionSet.Add(secondPossibleSolution);
                Hashtable thirdPossibleSolution = (Hashtable)currentSolution.Clone();
                thirdPossibleSolution.Remove(orGate.output.name);
                thirdPossibleSolution[orGate.inputOne.name] = false;
                thirdPossibleSolution[orGate.inputTwo.name] = true;
                newSolutionSet.Add(thirdPossibleSolution);
            }
            else
            {
                //One Solution - all false
                Hashtable falseSolution = (Hashtable)currentSolution.Clone();
                falseSolution.Remove(orGate.output.name);
                falseSolution[orGate.inputOne.name] = false;
                falseSolution[orGate.inputTwo.name] = false;
                newSolutionSet.Add(falseSolution);
            }
        }
        else if (gate.name.Contains("Inverter"))
        {
            // An inverter's input must hold the opposite of its desired output.
            Inverter inverter = gate.GetComponent<Inverter>();
            if (desiredState)
            {
                //One solution - invert input value
                Hashtable falseInverter = (Hashtable)currentSolution.Clone();
                falseInverter.Remove(inverter.output.name);
                falseInverter[inverter.input.name] = false;
                newSolutionSet.Add(falseInverter);
            }
            else
            {
                //One solution - invert input value
                Hashtable trueInverter = (Hashtable)currentSolution.Clone();
                trueInverter.Remove(inverter.output.name);
                trueInverter[inverter.input.name] = true;
                newSolutionSet.Add(trueInverter);
            }
        }
        List<Hashtable> passedSolutions = new List<Hashtable>();
        foreach (Hashtable hashTable in newSolutionSet)
        {
            // Example: current {W: true, A: false}, where W is the output of an AND of A and B;
            // the both-true candidate sets A true, conflicts with A false, and is dropped.
            if (checkNewSolutionForGate(hashTable, currentSolution))
            {
                passedSolutions.Add(hashTable);
                // Each kept table inherits its parent's switch record.
                if (switchWireTable.ContainsKey(currentSolution.GetHashCode()))
                {
                    switchWireTable[hashTable.GetHashCode()] = switchWireTable[currentSolution.GetHashCode()];
                }
            }
        }
        return passedSolutions;
    }

    /// <summary>
    /// True unless some key of newSolution is also in currentSolution with the other value; keys
    /// absent from currentSolution never cause a conflict.
    /// </summary>
    bool checkNewSolutionForGate (Hashtable newSolution, Hashtable currentSolution)
	{
		foreach (string key in newSolution.Keys) {
			if (currentSolution.ContainsKey (key)) {
				if ((bool)currentSolution [key] != (bool)newSolution [key]) {
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Returns the name of a gate's input or output wire by role. An inverter returns its single
	/// input for Input1, Input2 and Input, so two-input code treats it like a gate. An unmatched
	/// name or role gives an empty string.
	/// </summary>
	string getValueForGate (GameObject gate, string value)
	{
		if (gate.name.Contains ("ANDGate")) {
			ANDGate andGate = gate.GetComponent<ANDGate> ();
			if (value.Equals ("Input1")) {
				return andGate.inputOne.name;
			} else if (value.Equals ("Input2")) {
				return andGate.inputTwo.name;
			} else if (value.Equals ("Output")) {
				return andGate.output.name;
			}
		} else if (gate.name.Contains ("XORGate")) {
			XORGate xorGate = gate.GetComponent<XORGate> ();
			if (value.Equals ("Input1")) {
				return xorGate.inputOne.name;
			} else if (value.Equals ("Input2")) {
				return xorGate.inputTwo.name;
			} else if (value.Equals ("Output")) {
				return xorGate.output.name;
			}
		} else if (gate.name.Contains ("ORGate")) {
			ORGate orGate = gate.GetComponent<ORGate> ();
			if (value.Equals ("Input1")) {
				return orGate.inputOne.name;
			} else if (value.Equals ("Input2")) {
				return orGate.inputTwo.name;
			} else if (value.Equals ("Output")) {
				return orGate.output.name;
			}
		} else if (gate.name.Contains ("Inverter")) {
			Inverter inverter = gate.GetComponent<Inverter> ();
			if (value.Equals ("Input1")) {
				return inverter.input.name;
			} else if (value.Equals ("Input2")) {
				return inverter.input.name;
			} else if (value.Equals ("Input")) {
				return inverter.input.name;
			} else if (value.Equals ("Output")) {
				return inverter.output.name;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Same lookup for a TwoWaySwitch's input and its two outputs; any other role gives an empty
	/// string.
	/// </summary>
	string getValueForSwitch (GameObject switchObject, string value)
	{
		TwoWaySwitch twoSw = switchObject.GetComponent<TwoWaySwitch> ();
		if (value.Equals ("Input")) {
			return twoSw.input.name;
		} else if (value.Equals ("Output1")) {
			return twoSw.outputOne.name;
		} else if (value.Equals ("Output2")) {
			return twoSw.outputTwo.name;
		}
		return string.Empty;
	}
}
