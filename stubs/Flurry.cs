// Stands in for the Flurry analytics plug-in, which sends to Flurry's servers: events are printed
// with their parameters, and timed events are kept until ended, in the engine's real time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FlurryAnalytics
{
	static readonly FlurryAnalytics instance = new FlurryAnalytics();
	readonly Dictionary<string, float> started = new Dictionary<string, float>();

	public static FlurryAnalytics Instance() => instance;

	static string Text(Dictionary<string, string> parameters) =>
		parameters == null ? "" : " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}";

	public void LogEvent(string eventName) => LogEvent(eventName, null, false);

	public void LogEvent(string eventName, Dictionary<string, string> parameters, bool timed)
	{
		if (timed)
			started[eventName] = Time.realtimeSinceStartup;
		Console.WriteLine("flurry: " + (timed ? "timed event " : "event ") + eventName + Text(parameters));
	}

	public void LogTimedEvent(string eventName, Dictionary<string, string> parameters = null) => LogEvent(eventName, parameters, true);

	public void EndTimedEvent(string eventName, Dictionary<string, string> parameters = null)
	{
		if (started.Remove(eventName, out var start))
			Console.WriteLine($"flurry: ended {eventName} after {Time.realtimeSinceStartup - start:F2} s{Text(parameters)}");
		else
			Console.WriteLine("flurry: " + eventName + " was never started");
	}
}
