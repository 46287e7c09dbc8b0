// Stand-in for the ads / Play Games / rate-prompt plug-in: its event dispatcher, its singletons and
// the rate prompt. Plain stand-ins of outside services: they log what they would show.
using System.Collections.Generic;
using UnityEngine;

public delegate void DataEventHandlerFunction(CEvent e);

public class CEvent
{
	public EventDispatcher dispatcher;
	public object data;

	public CEvent(EventDispatcher dispatcher, object data) { this.dispatcher = dispatcher; this.data = data; }
}

public class EventDispatcher : MonoBehaviour
{
	Dictionary<string, DataEventHandlerFunction> listeners = new Dictionary<string, DataEventHandlerFunction>();

	public void addEventListener(string eventName, DataEventHandlerFunction handler) {
		DataEventHandlerFunction old;
		listeners.TryGetValue(eventName, out old);
		listeners[eventName] = old + handler;
	}

	public void removeEventListener(string eventName, DataEventHandlerFunction handler) {
		DataEventHandlerFunction old;
		if (listeners.TryGetValue(eventName, out old)) listeners[eventName] = old - handler;
	}

	protected void dispatch(string eventName, object data) {
		DataEventHandlerFunction handler;
		if (listeners.TryGetValue(eventName, out handler) && handler != null) handler(new CEvent(this, data));
	}
}

/// <summary>The one T, on an object kept across scene loads.</summary>
public class Singletone<T> : EventDispatcher where T : EventDispatcher
{
	static T _instance;

	public static T instance {
		get {
			if (!_instance) {
				GameObject go = new GameObject(typeof(T).Name, typeof(T));
				DontDestroyOnLoad(go);
				_instance = go.GetComponent<T>();
			}
			return _instance;
		}
	}
}

/// <summary>The rate prompt: an object "RateUs" until the user answers; the answer goes out as "complete".</summary>
public class AndroidRateUsPopUp : EventDispatcher
{
	public static AndroidRateUsPopUp Create(string title, string message, string url) {
		Debug.Log(title + ": " + message + " (" + url + ") RATED, REMIND or DECLINED?");
		return new GameObject("RateUs", typeof(AndroidRateUsPopUp)).GetComponent<AndroidRateUsPopUp>();
	}

	public void answer(string result) {
		Destroy(gameObject);
		dispatch("complete", result);
	}
}
