// Stand-in for the Messenger event bus: named events with one or three values. A broadcast nobody hears does
// nothing, and the listeners of destroyed objects are not called (callers never remove theirs).
using System;
using System.Collections.Generic;

public static class Messenger {
	static readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

	public static void AddListener<T>(string eventType, Action<T> handler) { Add(eventType, handler); }
	public static void AddListener<T, U, V>(string eventType, Action<T, U, V> handler) { Add(eventType, handler); }

	public static void Broadcast<T>(string eventType, T arg) {
		foreach (var d in Live(eventType)) (d as Action<T>)?.Invoke(arg);
	}

	public static void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3) {
		foreach (var d in Live(eventType)) (d as Action<T, U, V>)?.Invoke(arg1, arg2, arg3);
	}

	static void Add(string eventType, Delegate handler) {
		if (!listeners.TryGetValue(eventType, out var list)) listeners[eventType] = list = new List<Delegate>();
		list.Add(handler);
	}

	static Delegate[] Live(string eventType) {
		if (!listeners.TryGetValue(eventType, out var list)) return new Delegate[0];
		list.RemoveAll(d => d.Target is UnityEngine.Object o && !o);
		return list.ToArray();
	}
}
