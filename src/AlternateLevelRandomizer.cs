/*
 * Replaces every tagged gate in the loaded level with a randomly typed gate, then searches input
 * patterns by brute force for one that powers all of the end sign's input wires, and uses the
 * result to set the level's starting inputs and star thresholds. randomize swaps the gates and
 * raises checkForSolution; Update then calls createTransformList to snapshot the wiring into
 * name-keyed tables and starts the verifySolution coroutine, which simulates the circuit for each
 * pattern. When the coroutine sets endReached, Update either prepares the level from a non-solving
 * pattern and the found solution, or loads another random level. Wires are matched by GameObject
 * name throughout, so each wire needs a distinct name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AlternateLevelRandomizer : MonoBehaviour
{
	private bool startRandomize = false;
	/// <summary>
	/// Raised by randomizeGates; Update acts on it once frames is at least 1, and verifySolution
	/// clears it on its first step, so the scan starts only once.
	/// </summary>
	private bool checkForSolution = false;
	/// <summary>
	/// Set by verifySolution when the scan stops, either at the first solving pattern or after all
	/// patterns; Update handles it once and then clears it.
	/// </summary>
	private bool endReached = false;
	/// <summary>
	/// True only when the scan stopped on a pattern that powers every end wire at iteration 2 or
	/// later.
	/// </summary>
	private bool solutionFound = false;
	private List<GameObject> gates = null;
	private GateManager gateManager = null;
	public static Vector3 initialScale = default(Vector3);
	/// <summary>
	/// Set to true in Update once a solvable level's start state and thresholds are in place and
	/// the end sign does not report completion.
	/// </summary>
	public static bool startFade = false;
	private int numFailures = 0;
	/// <summary>
	/// Counts Update calls, so the solution check waits until at least one frame has passed.
	/// </summary>
	private int frames = 0;
	private GameObject endSign = null;
	private GameObject[] endWires = null;
	public static GameObject loadingBar = null;
	/// <summary>
	/// Wires that act as digits of the search pattern: the first output wire of each button in name
	/// order, plus any gate outputs that stand in for two collapsed buttons.
	/// </summary>
	private List<GameObject> buttonWires = new List<GameObject> ();
	/// <summary>
	/// Maps keys of the form "&lt;hash code&gt;_Input1", "_Input2" and "_Output" for each gate to
	/// the names of its wires; filled by createTransformList.
	/// </summary>
	private Hashtable gateWires = new Hashtable ();
	private List<GameObject> allInputs = new List<GameObject> ();
	private List<GameObject> allSwitches = new List<GameObject> ();
	/// <summary>
	/// Maps a collapsed gate's output wire to that gate, so evaluateInputString can turn one digit
	/// back into two button digits.
	/// </summary>
	private Hashtable wireAssocations = new Hashtable ();
	private bool nonSolvedFound = false;
	/// <summary>
	/// The first solving pattern, expanded to one digit per button followed by one per switch.
	/// </summary>
	private string solution = string.Empty;
	/// <summary>
	/// Every non-solving pattern tried before the scan stopped, in scan order, each as a digit
	/// string.
	/// </summary>
	private ArrayList solutionArray = new ArrayList();
	private string firstNonSolved = string.Empty;
	/// <summary>
	/// The expanded start pattern applied to the buttons; compared with solution to count the moves
	/// needed.
	/// </summary>
	private string finalInputs = string.Empty;
	
	// Use this for initialization
	private void Start ()
	{
		// Cached once; Update uses it to rebuild gate data and recheck states after inputs are
		// set.
		gateManager = GameObject.Find ("GateManager").GetComponent<GateManager> ();
	}
	
	// Update is called once per frame
	private void Update ()
	{
		// StartCoroutine runs verifySolution up to its first yield before returning, so endSign is
		// assigned and checkForSolution cleared by the time lockSign is sent.
		if (checkForSolution && frames >= 1) {
			createTransformList ();
			StartCoroutine (verifySolution ());
			endSign.SendMessage ("lockSign");
		}
		if (endReached) {
			if (solutionFound) {
				gateManager.setupGateHash ();
				string stringToSet = string.Empty;
				// Half the time (val 0 to 4) the start uses solutionArray[0], which here is the
				// all-zero pattern because solutions at iterations 0 and 1 are rejected; otherwise
				// any recorded non-solving pattern is used.
				int val = Random.Range (0, 10);
				if (val < 5) {
					stringToSet = (string)solutionArray [0];
				} else {
					stringToSet = (string)solutionArray [Random.Range (0, solutionArray.Count)];
				}
				setupInputs (stringToSet);
				gateManager.checkInitialStates ();
				// Runs after setupInputs, because it compares finalInputs, which setupInputs
				// records, with solution.
				setupScoreThresholds ();
				// If the end sign's isCompleted returns true, another level is loaded instead of
				// starting the fade.
				if(endSign.GetComponent<EndSign>().isCompleted()){
					loadRandomLevel();
				} else {
					startFade = true;
				}
				endSign.SendMessage ("unlockSign");
			} else {
				// Either no pattern solved the circuit in the whole scan, or the one found was
				// rejected as too early, so another random level is loaded.
				loadRandomLevel ();
			}
			endReached = false;
		}
		frames++;
	}
	
	/// <summary>
	/// Gate swapping runs at once; the solution check follows from Update on a later frame.
	/// </summary>
	public void randomize ()
	{
		randomizeGates ();
		startRandomize = true;
	}
	
	private void randomizeGates ()
	{
		GameObject[] gateArray = GameObject.FindGameObjectsWithTag ("Gate");
		GameObject[] newGateArray = new GameObject[gateArray.Length];
		int iter = 0;
		foreach (GameObject gate in gateArray) {
			// number is 0 to 20 and each threshold is drawn per gate; integer Random.Range
			// excludes its upper bound, so tenPer is always 4, fifteenPer 6 or 7, twentyPer 9 to
			// 12 and twentyFivePer 14 to 17. For example number 5 with fifteenPer 7 yields an XNOR
			// gate, and any number of 17 or more yields XOR.
			int number = Random.Range (0, 21);
			int fivePer = Random.Range (0, 3);
			int tenPer = Random.Range (4, 5);
			int fifteenPer = Random.Range (6, 8);
			int twentyPer = Random.Range (9, 13);
			int twentyFivePer = Random.Range (14, 18);
			GameObject newGate;
			if (number < fivePer) {
				newGate = (GameObject)Instantiate (Resources.Load ("NANDGate"));
				changeGate (gate, newGate, "NAND");
			} else if (number < tenPer) {
				newGate = (GameObject)Instantiate (Resources.Load ("NORGate"));
				changeGate (gate, newGate, "NOR");
			} else if (number < fifteenPer) {
				newGate = (GameObject)Instantiate (Resources.Load ("XNORGate"));
				changeGate (gate, newGate, "XNOR");
			} else if (number < twentyPer) {
				newGate = (GameObject)Instantiate (Resources.Load ("ORGate"));
				changeGate (gate, newGate, "OR");
			} else if (number < twentyFivePer) {
				newGate = (GameObject)Instantiate (Resources.Load ("ANDGate"));
				changeGate (gate, newGate, "AND");
			} else {
				newGate = (GameObject)Instantiate (Resources.Load ("XORGate"));
				changeGate (gate, newGate, "XOR");
			}
			newGateArray [iter] = newGate;
			iter++;
		}
		gateArray = newGateArray;
		startRandomize = false;
		// Hands off to Update, which starts the solution check.
		checkForSolution = true;
	}
	
	/// <summary>
	/// Copies the old gate's position and its two input wires and output wire onto the new gate's
	/// script, then destroys the old gate. The old gate's script type is chosen from its name, with
	/// NAND, NOR and XNOR sharing the Gate script; a name that matches no branch leaves all three
	/// references null.
	/// </summary>
	private void changeGate (GameObject oldGate, GameObject newGate, string newGateType)
	{
		newGate.transform.position = oldGate.transform.position;
		GameObject inputOne = null;
		GameObject inputTwo = null;
		GameObject output = null;
		if (oldGate.name.Contains ("NANDGate") ||
		    oldGate.name.Contains ("NORGate") ||
		    oldGate.name.Contains ("XNORGate")) {
			Gate gateScript = oldGate.GetComponent<Gate> ();
			inputOne = gateScript.inputOne;
			inputTwo = gateScript.inputTwo;
			output = gateScript.output;
		} else if (oldGate.name.Equals ("ANDGate")) {
			ANDGate gateScript = oldGate.GetComponent<ANDGate> ();
			inputOne = gateScript.inputOne;
			inputTwo = gateScript.inputTwo;
			output = gateScript.output;
		} else if (oldGate.name.Equals ("ORGate")) {
			ORGate gateScript = oldGate.GetComponent<ORGate> ();
			inputOne = gateScript.inputOne;
			inputTwo = gateScript.inputTwo;
			output = gateScript.output;
		} else if (oldGate.name.Equals ("XORGate")) {
			XORGate gateScript = oldGate.GetComponent<XORGate> ();
			inputOne = gateScript.inputOne;
			inputTwo = gateScript.inputTwo;
			output = gateScript.output;
		}
		
		if (newGateType.Equals ("AND")) {
			ANDGate gateScript = newGate.GetComponent<ANDGate> ();
			gateScript.inputOne = inputOne;
			gateScript.inputTwo = inputTwo;
			gateScript.output = output;
		} else if (newGateType.Equals ("OR")) {
			ORGate gateScript = newGate.GetComponent<ORGate> ();
			gateScript.inputOne = inputOne;
			gateScript.inputTwo = inputTwo;
			gateScript.output = output;
		} else if (newGateType.Equals ("XOR")) {
			XORGate gateScript = newGate.GetComponent<XORGate> ();
			gateScript.inputOne = inputOne;
			gateScript.inputTwo = inputTwo;
			gateScript.output = output;
		} else if (newGateType.Equals ("NAND")) {
			Gate gateScript = newGate.GetComponent<Gate> ();
			gateScript.inputOne = inputOne;
			gateScript.inputTwo = inputTwo;
			gateScript.output = output;
		} else if (newGateType.Equals ("NOR")) {
			Gate gateScript = newGate.GetComponent<Gate> ();
			gateScript.inputOne = inputOne;
			gateScript.inputTwo = inputTwo;
			gateScript.output = output;
		} else if (newGateType.Equals ("XNOR")) {
			Gate gateScript = newGate.GetComponent<Gate> ();
			gateScript.inputOne = inputOne;
			gateScript.inputTwo = inputTwo;
			gateScript.output = output;
		}
		
		Destroy (oldGate);
		
	}
	
	/// <summary>
	/// Snapshots the level's wiring: gates and inverters into gates, buttons and switches into
	/// their own lists, button wires into buttonWires, and each gate's wire names into gateWires.
	/// </summary>
	private void createTransformList ()
	{
		GameObject[] gateArray = GameObject.FindGameObjectsWithTag ("Gate");
		GameObject[] inverterArray = GameObject.FindGameObjectsWithTag ("Inverter");
		gates = new List<GameObject> ();
		foreach (GameObject gate in gateArray) {
			gates.Add (gate);
		}
		
		foreach (GameObject inv in inverterArray) {
			gates.Add (inv);
		}
		
		GameObject[] inputArray = GameObject.FindGameObjectsWithTag ("InputButton");
		foreach (GameObject input in inputArray) {
			if (input.name.Contains ("Button")) {
				allInputs.Add (input);
			} else if (input.name.Contains ("Switch")) {
				allSwitches.Add (input);
			}
		}
		
		// Name order fixes which digit of a pattern belongs to which button.
		allInputs.Sort (SortByName);
		
		foreach (GameObject button in allInputs) {
			buttonWires.Add (button.GetComponent<PowerButton> ().outputArray [0]);
		}
		
		// With eight or more buttons, a two-input gate fed straight from two button wires whose
		// names contain BUTTON is collapsed into one digit on its output wire; for example 8
		// buttons forming 4 such pairs leave 4 digits, so 16 patterns instead of 256.
		if (allInputs.Count >= 8) {
			
			foreach (GameObject gate in gates) {
				if (!gate.name.Contains ("Inverter")) {
					GameObject input1 = getObjectForGate (gate, "Input1");
					GameObject input2 = getObjectForGate (gate, "Input2");
					GameObject output = getObjectForGate (gate, "Output");
					if (buttonWires.Contains (input1) && buttonWires.Contains (input2)
						&& input1.name.Contains ("BUTTON") && input2.name.Contains ("BUTTON")) {
						buttonWires.Remove (input1);
						buttonWires.Remove (input2);
						buttonWires.Add (output);
						wireAssocations [output] = gate;
						// The pair's buttons move to the end too, so allInputs keeps the digit order.
						foreach (GameObject wire in new GameObject[] { input1, input2 }) {
							GameObject button = allInputs.Find (b => b.GetComponent<PowerButton> ().outputArray [0] == wire);
							allInputs.Remove (button);
							allInputs.Add (button);
						}
					}
				}
			}
		}
		
		// Inverters go through getValueForGate too, which gives their single input for both Input1
		// and Input2.
		foreach (GameObject gate in gates) {
			string input1 = getValueForGate (gate, "Input1");
			string input2 = getValueForGate (gate, "Input2");
			string output = getValueForGate (gate, "Output");
			gateWires [gate.GetHashCode () + "_Input1"] = input1;
			gateWires [gate.GetHashCode () + "_Input2"] = input2;
			gateWires [gate.GetHashCode () + "_Output"] = output;
			
		}
		
	}
	
	/// <summary>
	/// Enumerates every combination of digits for buttonWires followed by allSwitches, simulating
	/// the circuit for each, and stops at the first pattern that powers every end wire or after all
	/// 2^count patterns. For example 3 digit wires and 1 switch give count 4 and 16 patterns.
	/// </summary>
	private IEnumerator verifySolution ()
	{
		checkForSolution = false;
		endSign = GameObject.Find ("EndSign");
		endWires = endSign.GetComponent<EndSign> ().inputs;
		string currentSolution = string.Empty;
		for (int i = 0; i < buttonWires.Count; i++) {
			currentSolution += "0";
		}
		for (int i = 0; i < allSwitches.Count; i++) {
			currentSolution += "0";
		}
		endReached = false;
		int solutionNum = 1;
		int count = buttonWires.Count + allSwitches.Count;
		int num = (int)Mathf.Pow (2f, count);
		int iteration = 0;
		while (!endReached) {
			Hashtable currentCheck = new Hashtable ();
			int i = 0;
			// Digit i drives the wire at buttonWires[i]; the digits after buttonWires.Count give
			// each switch's position, keyed by the switch's hash code.
			foreach (GameObject wire in buttonWires) {
				if (currentSolution [i].ToString ().Equals ("0")) {
					currentCheck [buttonWires [i].name] = false;
				} else {
					currentCheck [buttonWires [i].name] = true;
				}
				i++;
			}
			
			Hashtable switchLocations = new Hashtable ();
			foreach (GameObject sw in allSwitches) {
				if (currentSolution [i].ToString ().Equals ("0")) {
					switchLocations [sw.GetHashCode ()] = false;
				} else {
					switchLocations [sw.GetHashCode ()] = true;
				}
				i++;
			}
			
			bool currentCheckEnd = false;
			List<GameObject> excludedGates = new List<GameObject> ();
			List<GameObject> excludedSwitches = new List<GameObject> ();
			// Propagates values to a fixed point: each pass evaluates any unprocessed gate whose
			// two input wires already have values, and the loop ends after a pass that changes
			// nothing. Outputs of gates never reached stay absent from currentCheck.
			while (!currentCheckEnd) {
				bool changesMade = false;
				foreach (GameObject gate in gates) {
					if (!excludedGates.Contains (gate)) {
						string input1 = (string)gateWires [gate.GetHashCode () + "_Input1"];
						string input2 = (string)gateWires [gate.GetHashCode () + "_Input2"];
						if (currentCheck.ContainsKey (input1) && currentCheck.ContainsKey (input2)) {
							excludedGates.Add (gate);
							changesMade = true;
							bool result = evaluateGate (gate, (bool)currentCheck [input1], (bool)currentCheck [input2]);
							string output = (string)gateWires [gate.GetHashCode () + "_Output"];
							currentCheck [output] = result;
						}
					}
				}
				
				// Switches are added to excludedGates once they are resolved, and count as a
				// change, so a gate fed through a switch is reached in the next pass.
				foreach (GameObject sw in allSwitches) {
					string input1 = getValueForSwitch (sw, "Input");
					if (!excludedGates.Contains (sw) && currentCheck.ContainsKey (input1)) {
						bool posRight = (bool)switchLocations [sw.GetHashCode ()];
						bool inputVal = (bool)currentCheck [input1];
						string output1 = getValueForSwitch (sw, "Output1");
						string output2 = getValueForSwitch (sw, "Output2");
						// A switch passes its input to Output1 when its position is false and to
						// Output2 when true; the other output is set false, and a false input sets
						// both false.
						if (inputVal) {
							if (!posRight) {
								currentCheck [output1] = true;
								currentCheck [output2] = false;
							} else {
								currentCheck [output1] = false;
								currentCheck [output2] = true;
							}
						} else {
							currentCheck [output1] = false;
							currentCheck [output2] = false;
						}
						excludedGates.Add (sw);
						changesMade = true;
					}
				}
				
				// End wires missing from currentCheck count as unpowered, the same as wires set
				// false.
				if (!changesMade) {
					
					currentCheckEnd = true;
					solutionFound = true;
					foreach (GameObject wire in endWires) {
						if (currentCheck.Contains (wire.name)) {
							if (!(bool)currentCheck [wire.name]) {
								solutionFound = false;
							}
						} else {
							solutionFound = false;
						}
					}
					if (solutionFound) {
						// A solution at iteration 0 or 1, which is the all-zero pattern or the one
						// with only the first digit set, is discarded and another level is loaded
						// at once.
						if(iteration <= 1){
							solutionFound = false;
							loadRandomLevel();
						}
						endReached = true;
						solution = evaluateInputString (currentSolution);
					} else {
						// Each non-solving pattern is recorded as a possible start state.
						nonSolvedFound = true;
						firstNonSolved = currentSolution;
						solutionArray.Add(currentSolution);
					}
				}
				
			}
			
			// Once all num patterns have been tried the scan ends, and solutionFound then holds
			// the last pattern's result.
			if (solutionNum >= num) {
				endReached = true;
			} else {
				currentSolution = generateNewSolution (currentSolution);
				solutionNum++;
			}
			
			if (endReached) {
				yield break;
			}
			
			// Yields one frame every 100 patterns, so a large search is spread over frames instead
			// of stalling one.
			if (iteration % 100 == 0) {
				yield return null;
			}
			
			iteration++;
		}
	}
	
	/// <summary>
	/// Checks are ordered so that a name containing another gate's name is caught first: NAND
	/// before AND, XNOR before NOR, and NOR and XOR before OR. An inverter uses input1 only; an
	/// unknown name returns false.
	/// </summary>
	private bool evaluateGate (GameObject gate, bool input1, bool input2)
	{
		if (gate.name.Contains ("NAND")) {
			if (!input1 || !input2) {
				return true;
			}
		} else if (gate.name.Contains ("XNOR")) {
			if ((!input1 && !input2) || (input1 && input2)) {
				return true;
			}
		} else if (gate.name.Contains ("NOR")) {
			if (!input1 && !input2) {
				return true;
			}
		}else if (gate.name.Contains ("AND")) {
			if (input1 && input2) {
				return true;
			}
		} else if (gate.name.Contains ("XOR")) {
			if ((input1 || input2) && (!input1 || !input2)) {
				return true;
			}
		} else if (gate.name.Contains ("OR")) {
			if (input1 || input2) {
				return true;
			}
		} else if (gate.name.Contains ("Inverter")) {
			if (!input1) {
				return true;
			}
		}
		return false;
	}
	
	private void printSingleSolution (Hashtable singleSolution)
	{
		foreach (string key in singleSolution.Keys) {
		}
	}
	
	/// <summary>
	/// Adds one to the pattern read as binary with index 0 as the lowest digit: leading 1s become 0
	/// and the first 0 becomes 1, so "1101" gives "0011". An all-1 pattern wraps to all zeros.
	/// </summary>
	private string generateNewSolution (string lastSolution)
	{
		bool found = false;
		string newSolution = string.Empty;
		for (int i = 0; i < lastSolution.Length; i++) {
			if (!found) {
				if (lastSolution [i].ToString ().Equals ("1")) {
					newSolution += "0";
				} else {
					found = true;
					newSolution += "1";
				}
			} else {
				newSolution += lastSolution [i];
			}
		}
		return newSolution;
	}
	
	/// <summary>
	/// Returns the name of the requested wire, picking the script by name. The first branch takes
	/// NAND, NOR and XNOR, and must precede the ANDGate and ORGate checks because those names
	/// contain them; XORGate precedes ORGate for the same reason. An inverter returns its one input
	/// for Input1, Input2 and Input, and unmatched cases return an empty string.
	/// </summary>
	private string getValueForGate (GameObject gate, string value)
	{
		if (gate.name.Contains ("NANDGate") || gate.name.Contains ("NORGate") || gate.name.Contains ("XNORGate")) {
			Gate gateScript = gate.GetComponent<Gate> ();
			if (value.Equals ("Input1")) {
				return gateScript.inputOne.name;
			} else if (value.Equals ("Input2")) {
				return gateScript.inputTwo.name;
			} else if (value.Equals ("Output")) {
				return gateScript.output.name;
			}
		} else if (gate.name.Contains ("ANDGate")) {
			ANDGate gateScript = gate.GetComponent<ANDGate> ();
			if (value.Equals ("Input1")) {
				return gateScript.inputOne.name;
			} else if (value.Equals ("Input2")) {
				return gateScript.inputTwo.name;
			} else if (value.Equals ("Output")) {
				return gateScript.output.name;
			}
		} else if (gate.name.Contains ("XORGate")) {
			XORGate gateScript = gate.GetComponent<XORGate> ();
			if (value.Equals ("Input1")) {
				return gateScript.inputOne.name;
			} else if (value.Equals ("Input2")) {
				return gateScript.inputTwo.name;
			} else if (value.Equals ("Output")) {
				return gateScript.output.name;
			}
		} else if (gate.name.Contains ("ORGate")) {
			ORGate gateScript = gate.GetComponent<ORGate> ();
			if (value.Equals ("Input1")) {
				return gateScript.inputOne.name;
			} else if (value.Equals ("Input2")) {
				return gateScript.inputTwo.name;
			} else if (value.Equals ("Output")) {
				return gateScript.output.name;
			}
		} else if (gate.name.Contains ("Inverter")) {
			Inverter gateScript = gate.GetComponent<Inverter> ();
			if (value.Equals ("Input1")) {
				return gateScript.input.name;
			} else if (value.Equals ("Input2")) {
				return gateScript.input.name;
			} else if (value.Equals ("Input")) {
				return gateScript.input.name;
			} else if (value.Equals ("Output")) {
				return gateScript.output.name;
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Same lookup as getValueForGate but returns the wire object itself, or null when nothing
	/// matches; createTransformList uses it to compare wires with buttonWires.
	/// </summary>
	private GameObject getObjectForGate (GameObject gate, string value)
	{
		if (gate.name.Contains ("NANDGate") || gate.name.Contains ("NORGate") || gate.name.Contains ("XNORGate")) {
			Gate gateScript = gate.GetComponent<Gate> ();
			if (value.Equals ("Input1")) {
				return gateScript.inputOne;
			} else if (value.Equals ("Input2")) {
				return gateScript.inputTwo;
			} else if (value.Equals ("Output")) {
				return gateScript.output;
			}
		} else if (gate.name.Contains ("ANDGate")) {
			ANDGate gateScript = gate.GetComponent<ANDGate> ();
			if (value.Equals ("Input1")) {
				return gateScript.inputOne;
			} else if (value.Equals ("Input2")) {
				return gateScript.inputTwo;
			} else if (value.Equals ("Output")) {
				return gateScript.output;
			}
		} else if (gate.name.Contains ("XORGate")) {
			XORGate gateScript = gate.GetComponent<XORGate> ();
			if (value.Equals ("Input1")) {
				return gateScript.inputOne;
			} else if (value.Equals ("Input2")) {
				return gateScript.inputTwo;
			} else if (value.Equals ("Output")) {
				return gateScript.output;
			}
		} else if (gate.name.Contains ("ORGate")) {
			ORGate gateScript = gate.GetComponent<ORGate> ();
			if (value.Equals ("Input1")) {
				return gateScript.inputOne;
			} else if (value.Equals ("Input2")) {
				return gateScript.inputTwo;
			} else if (value.Equals ("Output")) {
				return gateScript.output;
			}
		} else if (gate.name.Contains ("Inverter")) {
			Inverter gateScript = gate.GetComponent<Inverter> ();
			if (value.Equals ("Input1")) {
				return gateScript.input;
			} else if (value.Equals ("Input2")) {
				return gateScript.input;
			} else if (value.Equals ("Input")) {
				return gateScript.input;
			} else if (value.Equals ("Output")) {
				return gateScript.output;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Reads a switch's wire names from its TwoWaySwitch script; an unknown key gives an empty
	/// string.
	/// </summary>
	private string getValueForSwitch (GameObject switchObject, string value)
	{
		TwoWaySwitch switchScript = switchObject.GetComponent<TwoWaySwitch> ();
		if (value.Equals ("Input")) {
			return switchScript.input.name;
		} else if (value.Equals ("Output1")) {
			return switchScript.outputOne.name;
		} else if (value.Equals ("Output2")) {
			return switchScript.outputTwo.name;
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Picks a level from 7 + adder to 124 inclusive, since integer Random.Range excludes 125.
	/// adder is half the endless levels completed, rounded down and capped at 33: 10 completed
	/// gives Level12 to Level124, and 66 or more gives Level40 to Level124.
	/// </summary>
	public static void loadRandomLevel ()
	{
		int adder = (int)Mathf.Floor(GameScores.scores.endlessLevelsComplete / 2f);
		if(adder > 33){
			adder = 33;
		}
		int val = Random.Range (7 + adder, 125);
		string levelName = "Level" + val.ToString ();
		Application.LoadLevel (levelName);
	}
	
	/// <summary>
	/// Applies a pattern to the buttons after expanding collapsed digits; only the first
	/// allInputs.Count digits are used, so trailing switch digits are ignored here.
	/// </summary>
	private void setupInputs (string inputString)
	{
		string actualInput = evaluateInputString (inputString);
		finalInputs = actualInput;
		for (int i = 0; i < allInputs.Count; i++) {
			GameObject testInput = allInputs [i];
			if (actualInput [i].ToString ().Equals ("0")) {
				testInput.SendMessage ("setStartState", false);
			} else {
				testInput.SendMessage ("setStartState", true);
			}
		}
	}
	
	/// <summary>
	/// Expands a pattern to one digit per button. A digit whose wire is a collapsed gate output
	/// (name without BUTTON) becomes the two input digits that give that output, while button and
	/// switch digits pass through; for example an AND output digit "1" becomes "11".
	/// </summary>
	private string evaluateInputString (string inputString)
	{
		string newString = string.Empty;
		for (int i = 0; i < inputString.Length; i++) {
			if (i >= buttonWires.Count) {
				newString += inputString [i].ToString ();
			} else {
				GameObject wire = buttonWires [i];
				if (!wire.name.Contains ("BUTTON")) {
					GameObject gate = (GameObject)wireAssocations [wire];
					string stringsToAdd = getValueStringForGate (gate, inputString [i].ToString ());
					newString += stringsToAdd;
				} else {
					newString += inputString [i].ToString ();
				}
			}
		}
		return newString;
	}
	
	/// <summary>
	/// Returns two input digits that make the named gate output finalVal, for example NAND with 0
	/// gives "11" and OR with 1 gives "10". XNOR and NAND are tested before NOR and AND because
	/// their names contain those strings; unknown gates give "00".
	/// </summary>
	private string getValueStringForGate (GameObject gate, string finalVal)
	{
		if (gate.name.Contains ("XNOR")) {
			if (finalVal.Equals ("0")) {
				return "01";
			} else {
				return "00";
			}
		} else if (gate.name.Contains ("NAND")) {
			if (finalVal.Equals ("0")) {
				return "11";
			} else {
				return "00";
			}
		} else if (gate.name.Contains ("NOR")) {
			if (finalVal.Equals ("0")) {
				return "01";
			} else {
				return "00";
			}
		} else if (gate.name.Contains ("AND")) {
			if (finalVal.Equals ("0")) {
				return "00";
			} else {
				return "11";
			}
		} else if (gate.name.Contains ("XOR")) {
			if (finalVal.Equals ("0")) {
				return "00";
			} else {
				return "01";
			}
		} else if (gate.name.Contains ("OR")) {
			if (finalVal.Equals ("0")) {
				return "00";
			} else {
				return "10";
			}
		}
		return "00";
	}
	
	/// <summary>
	/// Counts the digits where the start inputs differ from the solution, then sets three-star
	/// moves to that count plus 3 plus one per switch, and two-star moves to four more. For example
	/// 2 differing digits and 1 switch give 6 and 10.
	/// </summary>
	private void setupScoreThresholds ()
	{
		int numIncorrect = 0;
		for (int i = 0; i < solution.Length; i++) {
			if (!solution [i].ToString ().Equals (finalInputs [i].ToString ())) {
				numIncorrect++;
			}
		}
		
		numIncorrect += 3;
		numIncorrect += allSwitches.Count; //Any switch will need to be switched
		
		//Add a constant number of moves since 2-star is the default
		int twoStarMoves = numIncorrect + 4;
		LevelManager lmScript = GameObject.Find ("LevelManager").GetComponent<LevelManager> ();
		lmScript.threeStarMoves = numIncorrect;
		lmScript.twoStarMoves = twoStarMoves;
	}
	
	private static int SortByName (GameObject o1, GameObject o2)
	{
		return o1.name.CompareTo (o2.name);
	}
}
