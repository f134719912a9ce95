using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//class used to handle button/switch press in the level
//starts a chain reaction of logic checks 
public class GateManager : MonoBehaviour {
	//a hash that maps each unique wire in this lvl to a list of outputs
	private Hashtable gateHash = new Hashtable();
	//whether set up is done or not
	private bool setupCompleted;

	//awake
	void Awake(){
		//register for button presses
		EventManager.registerForEvent(EventType.ButtonPressed, new EventCallback(handlePress));
		//register for switch presses
		EventManager.registerForEvent(EventType.SwitchPressed, new EventCallback(handlePress));
	}
	
	// Use this for initialization
	void Start () {
		//make the gate hash
		if(!setupCompleted){
			// The hash may already have been built by an earlier handlePress, so it is not rebuilt
			// here.
			setupGateHash();
		}
	}

	//handles a incoming switch or button press
	public void handlePress(EventData data){
		//if setup is not complete, do so first
		if(!setupCompleted){
			// A press can arrive before Start has run, so the hash is built lazily here.
			setupGateHash();
		}
		//get the event data as pressData
		PressData pressData = (PressData)data;
		//find the first list of components 
		List<GameObject> nextList = pressData.OutputWires;
		//convert it to an array
		GameObject[] nextArray = nextList.ToArray();
		//become true when we think the next list is empty...
		bool isCompleted = false;
		// The pass count caps the loop at 12 passes, so wiring with a loop in it can't keep going
		// forever.
		int numTries = 0;
		// Breadth-first spread: each pass re-checks every gate fed by the current wires and then
		// moves on to those gates' outputs.
		while(!isCompleted){
			//make a next temp list
			List<GameObject> tempList = new List<GameObject>();
			//loop through the components in the first list
			foreach(GameObject nextWire in nextArray)
			{
				//check to make sure this object is in the gate hash (optimize)
				if(gateHash.ContainsKey(nextWire.GetHashCode())){
					//get the list of outputs from this gate
					List<GameObject> outputList = (List<GameObject>)gateHash[nextWire.GetHashCode()];
					//for each one...update its state (add its outputs onto temp list)
					foreach(GameObject gate in outputList){
						//get reference to the gate object
						GateBase thisGate = gate.GetComponent<GateBase>();
						//have it update its state
						thisGate.checkState();
						//add its outputs onto the tempList
						tempList.AddRange(thisGate.getOutputs());
					}
				}
			}
			//if the next list is empty...then end the loop
			if(tempList.Count == 0 || numTries > 10){
				// Stopping on an empty list means the change has reached wires that feed no gate,
				// such as the end sign's inputs.
				isCompleted = true;
			}
			//if not then keep going through the lopp and update the next array to be the one we just looped through
			else{
				// Duplicates are kept, so a gate reached twice is checked twice in the next pass.
				nextArray = tempList.ToArray();
			}
			// The count goes up even on the last pass.
			numTries++;
		}
	}

	//checks the initial states of all the gates so that they are able to have correct order of operations
	public void checkInitialStates(){
		// Ten full passes over every gate let the initial states settle through chains up to about
		// ten gates deep, whatever the hash order.
		for(int i = 0; i < 10; i++){
			// The outer loop visits every input key, so a gate with two inputs is checked once for
			// each of them in every pass.
			foreach(DictionaryEntry item in gateHash){
				List<GameObject> gates = (List<GameObject>)item.Value;
				foreach(GameObject gate in gates){
					gate.SendMessage("checkState");
				}
			}
		}
	}

	//adds the wire to the hash if not contained already, updates list if already contained
	public void setupGateHash(){
		//make a new hash
		gateHash = new Hashtable();
		//find all the wires
		GameObject[] allGates = GameObject.FindGameObjectsWithTag("Gate");
		// The hash keys are the inputs' GetHashCode values, so entries hold only within this
		// scene's objects.
		GameObject[] allInverters = GameObject.FindGameObjectsWithTag("Inverter");
		GameObject[] allInputs = GameObject.FindGameObjectsWithTag("InputButton");

		//hash all of the gates and inverters
		hashObjectList(allGates);
		// Inverters are hashed through the same GateBase interface as the gates.
		hashObjectList(allInverters);
		//hash just the twoWaySwitch inputs
		foreach(GameObject input in allInputs){
			// Of the input buttons, only objects named with TwoWaySwitch are hashed, because only
			// they also take inputs.
			if(input.name.Contains("TwoWaySwitch")){
				// Each hashed object must carry a GateBase, or hashSingleObject fails at
				// getInputs.
				hashSingleObject(input);
			}
		}
		//check all the gates initial states to setup state
		checkInitialStates();
		// The flag is set only after the states settle, so a press can never read a half-built
		// hash.
		setupCompleted = true;
	}

	//performs the hashing of an entire object list
	private void hashObjectList(GameObject[] objectList){
		// Objects with no GateBase component would throw, so every object under these tags must
		// carry one.
		foreach(GameObject obj in objectList){
			// An object listed under more than one tag would be added twice to each of its inputs'
			// lists.
			this.hashSingleObject(obj);
		}
	}

	//performs the hashing of an individual object
	private void hashSingleObject(GameObject obj){
		// The inputs come from getInputs, which for a Gate holds both inputOne and inputTwo,
		// either of which may be unset.
		GateBase baseGateComponent = obj.GetComponent<GateBase>();
		//find this gates inputs
		GameObject[] inputs = baseGateComponent.getInputs();
		//foreach input, add this gate to its list
		foreach(GameObject input in inputs){
			// Keys are GetHashCode integers, so two inputs with the same hash code would share one
			// list.
			if(gateHash.Contains(input.GetHashCode())){
				//get a reference to the list		
				List<GameObject> outputList = (List<GameObject>)gateHash[input.GetHashCode()];
				//add a new entry
				outputList.Add(obj);
				//add it back to the hash
				gateHash[input.GetHashCode()] = outputList;
			}
			else{
				// The first gate seen for an input starts that input's output list.
				List<GameObject> outputList = new List<GameObject>();
				outputList.Add(obj);
				// Every input ends up mapped to all the gates it feeds, in the order they were
				// found.
				gateHash[input.GetHashCode()] = outputList;
			}
		}
	}
}
