/*
 * Sends a "setOn" message to both wire objects on the first frame update, then does nothing on
 * later frames.
 */
using UnityEngine;

public class MainMenuAccents : MonoBehaviour {

    public GameObject wire1;
    public GameObject wire2;
    private bool isStart = true;

    void Start()
    {

    }
	
	void Update ()
    {
        //ON/OFF Guidlines
        if (isStart)
        {
            wire1.SendMessage("setOn");
            wire2.SendMessage("setOn");
            // Clearing the flag stops the messages from repeating every frame.
            isStart = false;
        }
	}
}
