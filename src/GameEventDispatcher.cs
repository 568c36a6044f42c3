using System;
using System.Collections.Generic;

/// <summary>
/// the Game event call back delegate
/// </summary>
public delegate void OnGameEvent(object sender,GameEvent evt);

public class GameEventDispatcher
{
	//All GameEvent's Key -- Tag
	private static Dictionary<string,List<OnGameEvent>> events = new Dictionary<string, List<OnGameEvent>>();
	//the list needed to be remove in the case of dispatcherEvent,make a marker when remove function called in callback,would remove the listener after dispatcher complete.
	private static List<KeyValuePair<string,OnGameEvent>> cacheRemove = new List<KeyValuePair<string, OnGameEvent>>();

	private static bool isDispatching = false;

	public static void dispatcherEvent(object sender,GameEvent evt)
	{
		// A null event is ignored and no handler runs.
		if(null == evt)
			return;

		// A dispatch from inside a handler leaves removals deferred until the outer one ends.
		var wasDispatching = isDispatching;
		isDispatching = true;

		try
		{
			if(events.ContainsKey(evt.Tag))
			{
				var list = events[evt.Tag];
				// Count is fixed before the loop, so handlers added during dispatch are not called
				// until the next event.
				var len = list.Count;
				for (int i = 0; i < len; ++i)
				{
					var eventCallBack = list[i];

					if(eventCallBack != null)
						eventCallBack(sender,evt);
				}
			}
		}
		finally
		{
			isDispatching = wasDispatching;

			if(!wasDispatching && cacheRemove.Count > 0)
			{
				//clear cacheremove list
				foreach (KeyValuePair<string,OnGameEvent> pair in cacheRemove)
				{
					if(events.ContainsKey(pair.Key))
						events[pair.Key].Remove(pair.Value);
				}
				cacheRemove.Clear();
			}
		}
	}

	/// <summary>
	/// A handler already registered under the tag is not added twice.
	/// </summary>
	public static void addListener(string tag,OnGameEvent evt)
	{
		//if has no tag yet, add it
		if(!events.ContainsKey(tag))
			events.Add(tag,new List<OnGameEvent>());

		//if it has no such event,then insert it
		if(!events[tag].Contains(evt))
			events[tag].Add(evt);
	}

	public static void removeListener(string tag,OnGameEvent evt)
	{
		//if dispatcher is call back ,the add this to cache list for circle call back issue
		if(isDispatching)
		{
			// Removal during dispatch is deferred so list indices stay valid; it is applied after
			// every handler has run.
			cacheRemove.Add(new KeyValuePair<string, OnGameEvent>(tag,evt));
			return;
		}

		if(events.ContainsKey(tag))
		{
			if(events[tag].Contains(evt))
				events[tag].Remove(evt);
		}
	}
}
