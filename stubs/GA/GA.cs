// Replacement for the GA analytics service: prints what it is told.
using UnityEngine;

public static class GA
{
	public static readonly GA_API API = new GA_API();
	public static readonly GA_Settings SettingsGA = new GA_Settings();
}

public class GA_API
{
	public readonly GA_Design Design = new GA_Design();
}

public class GA_Design
{
	public void NewEvent(string eventName) { Host.Print("Analytics: event " + eventName); }
}

public class GA_Settings
{
	public void SetCustomArea(string customArea) { Host.Print("Analytics: area " + customArea); }
}
