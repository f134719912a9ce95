/*
 * Holds the arguments handed to event callbacks, here a single startEvent flag.
 */
using UnityEngine;

public class EventData {
	public bool startEvent;

	public EventData () {
	}
}
