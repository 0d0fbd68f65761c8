// Stand-in for the Flurry analytics plug-in: prints each event with its parameters.
using System;
using System.Collections.Generic;

public static class Flurry
{
	public static void logEventTimed(string eventName, bool timed) { Console.WriteLine("[flurry] " + eventName + (timed ? " started" : "")); }
	public static void endTimedEvent(string eventName) { Console.WriteLine("[flurry] " + eventName + " ended"); }

	public static void logEventWithParam(string eventName, Dictionary<string, string> parameters)
	{
		var list = new List<string>();
		foreach (var p in parameters) list.Add(p.Key + "=" + p.Value);
		Console.WriteLine("[flurry] " + eventName + " {" + string.Join(", ", list) + "}");
	}
}
