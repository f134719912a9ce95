using System;
using UnityEngine;

#if UNITY_IPHONE || UNITY_TVOS
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {

    }
}
#endif

//class used to hold global settings used throughout the game
public class ConfigInfo : MonoBehaviour {
	//ONLY CHANGE THIS- number of buttons per node
	public int numButtons = 4;
	//global scale values used for 4 button mode
	public static float globalScaleUp = 1.0f;
	public static float globalMoveUp = 1.0f;

	// Use this for initialization
	void Start () {
		//setup screen to avoid autorotation
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortraitUpsideDown = false;

		//setup global scale up and move up values
		if(numButtons == 4){
			globalScaleUp = 1.0f;
			globalMoveUp = 1.0f;
		}
		else if(numButtons == 6){
			globalScaleUp = 1.36f;
			globalMoveUp = 1.25f;
		}
		else if(numButtons == 8){
			globalScaleUp = 1.9f;
			globalMoveUp = 3.1f;
		}
	}
}
