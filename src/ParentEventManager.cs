/*
 * Keeps, for each event name, a list of callbacks and calls them in the order they were added when
 * the event is sent. A single shared instance is made on first use through Instance.
 */
using System.Collections.Generic;

/// <summary>
/// Numbered events between NetTest and the screens; a handler may add or remove handlers while it
/// runs.
/// </summary>
public class ParentEventManager {
	public delegate void EventCallBack(string strEvent, string args);

	private static ParentEventManager instance;
	private Dictionary<string, List<EventCallBack>> eventList = new Dictionary<string, List<EventCallBack>>();

	public static ParentEventManager Instance {
		get {
			if(instance == null){
				instance = new ParentEventManager();
			}
			return instance;
		}
	}

	public void AddEvent(string strEvent, EventCallBack callBack){
		if(!eventList.ContainsKey(strEvent)){
			eventList[strEvent] = new List<EventCallBack>();
		}
		eventList[strEvent].Add(callBack);
	}

	public void RemoveEvent(string strEvent, EventCallBack callBack){
		if(eventList.ContainsKey(strEvent)){
			// Removing a callback that was never added, or from an event never added, does
			// nothing.
			eventList[strEvent].Remove(callBack);
		}
	}

	//按添加的顺序调用
	public void SendEvent(string strEvent, string args){
		if(!eventList.ContainsKey(strEvent)){
			return;
		}
		// The loop runs over a copy, so handlers added or removed during a send don't disturb it
		// and take effect on the next send.
		foreach(EventCallBack callBack in eventList[strEvent].ToArray()){
			callBack(strEvent, args);
		}
	}
}
