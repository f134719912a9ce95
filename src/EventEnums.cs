/*
 * Defines event kinds and the callback signature that receives their EventData.
 */
using UnityEngine;

public enum EventType
{
	ButtonPressed = 0,
	SwitchPressed = 1,
	MoveMade = 2
};

public delegate void EventCallback(EventData eventData);
