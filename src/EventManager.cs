using UnityEngine;
using System.Collections;

public class EventManager {

	public static Hashtable eventMapping = new Hashtable();

	public static void registerForEvent(EventType type, EventCallback eventDelegate)
	{
		//if nobody has registered for this event yet, add it
		if(!eventMapping.ContainsKey(type))
		{
			// Callbacks chain as a multicast delegate per type and run in registration order.
			eventMapping.Add(type, eventDelegate);
		}
		else //add register delegate to store mapping of event type to delegate
		{
			EventCallback newCallback = (EventCallback) eventMapping[type];
			newCallback = newCallback + eventDelegate;
			eventMapping[type] = newCallback;
		}
	}

	public static void unregisterForEvent(EventType type, EventCallback eventDelegate)
	{
		if(eventMapping.ContainsKey(type))
		{
			EventCallback newCallback = (EventCallback) eventMapping[type];
			// Removing the last callback stores null under the key, which triggerEvent checks
			// before invoking.
			newCallback = newCallback - eventDelegate;
			eventMapping[type] = newCallback;
		}
	}

	//invoke delegate associated with type, dependency injection, cast general object to specific
	public static void triggerEvent(EventType type, EventData data)
	{
		if(eventMapping.ContainsKey(type))
		{
			EventCallback eventCall = (EventCallback)eventMapping[type];

			//dependency injection- object parameter store whatever args for event, 
			//cast to specific in each event handler
			if(eventCall != null)
				eventCall(data);
		}
	}

	/// <summary>
	/// Sends an empty EventData, so startEvent is false.
	/// </summary>
	public static void triggerEvent(EventType type)
	{
		EventData data = new EventData();
		triggerEvent(type,data);
	}

	//resets all of the events
	public static void resetEvents()
	{
		// Drops every registration at once by replacing the table.
		eventMapping = new Hashtable();
	}
}
