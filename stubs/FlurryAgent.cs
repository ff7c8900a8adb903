// Stand-in for the Flurry analytics plug-in: nothing is sent. It keeps whether a session is open and prints each
// session start and end and each event with its parameters, so that a run shows what would be sent.
using System;
using System.Collections.Generic;
using System.Linq;

public class FlurryAgent
{
	public static FlurryAgent Instance { get; } = new FlurryAgent();

	public bool sessionOpen { get; private set; }

	public void onStartSession(string apiKey)
	{
		sessionOpen = true;
		Console.WriteLine("Flurry: session started");
	}

	public void onEndSession()
	{
		sessionOpen = false;
		Console.WriteLine("Flurry: session ended");
	}

	public void logEvent(string eventName) => logEvent(eventName, new Dictionary<string, string>());

	public void logEvent(string eventName, Dictionary<string, string> parameters) =>
		Console.WriteLine("Flurry: event \"" + eventName + "\"" + string.Concat(parameters.Select(p => " " + p.Key + "=" + p.Value))
			+ (sessionOpen ? "" : " (no open session)"));
}
