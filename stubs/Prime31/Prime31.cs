// Replacement for the Prime31 plug-ins: the Android alert and review prompt (the host answers the
// alert), prefs kept in PlayerPrefs, and the iCloud change event.
using System;
using System.Collections;
using UnityEngine;

public static class EtceteraAndroid
{
	public static bool AlertOpen { get; private set; }

	/// <summary>Prints the alert; the host's answer comes back through EtceteraAndroidManager.</summary>
	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		AlertOpen = true;
		Host.Print("Alert: " + title + " - " + message + " [" + positiveButton + "] [" + negativeButton + "]");
	}

	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
	{
		Host.Print("Review prompt: " + title + " - " + message);
	}

	internal static void Close() { AlertOpen = false; }
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;

	/// <summary>The button of the open alert that was pressed.</summary>
	public static void alertButtonClicked(string button)
	{
		if (!EtceteraAndroid.AlertOpen)
		{
			Host.Print("No alert is open");
			return;
		}
		EtceteraAndroid.Close();
		Host.Print("Alert answered: " + button);
		if (alertButtonClickedEvent != null) alertButtonClickedEvent(button);
	}
}

public static class P31Prefs
{
	public static int getInt(string key) { return PlayerPrefs.GetInt(key, 0); }
	public static void setInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	public static bool getBool(string key) { return PlayerPrefs.GetInt(key, 0) != 0; }
	public static void setBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
	public static bool synchronize() { PlayerPrefs.Save(); return true; }
}

public static class iCloudManager
{
	public static event Action<ArrayList> keyValueStoreDidChangeEvent;
}
