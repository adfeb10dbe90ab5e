// Replacement for the AudioController sound plug-in: keeps what is playing and the music, prints each
// change, and keeps a volume per category (1 unless set).
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class AudioController
{
	static readonly List<string> playing = new List<string>();
	static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();

	public static string CurrentMusic { get; private set; }

	public static void Play(string audioID) { Play(audioID, 1f, 0f, 0f); }
	public static void Play(string audioID, float volume) { Play(audioID, volume, 0f, 0f); }
	public static void Play(string audioID, float volume, float delay) { Play(audioID, volume, delay, 0f); }

	/// <summary>
	/// No sound plays in this stub: the ID is only recorded and printed, with delay and startTime
	/// ignored, while the plug-in plays the sound after the delay.
	/// </summary>
	public static void Play(string audioID, float volume, float delay, float startTime)
	{
		playing.Add(audioID);
		Host.Print("Sound: play " + audioID + " at " + volume.ToString(CultureInfo.InvariantCulture));
	}

	public static void Stop(string audioID) { Stop(audioID, 0f); }

	public static void Stop(string audioID, float fadeOut)
	{
		if (playing.RemoveAll(id => id == audioID) > 0) Host.Print("Sound: stop " + audioID);
	}

	public static void PlayMusic(string audioID)
	{
		CurrentMusic = audioID;
		Host.Print("Music: play " + audioID);
	}

	public static void StopMusic() { StopMusic(0f); }

	public static void StopMusic(float fadeOut)
	{
		if (CurrentMusic == null) return;
		Host.Print("Music: stop " + CurrentMusic);
		CurrentMusic = null;
	}

	public static float GetCategoryVolume(string name)
	{
		float v;
		return categoryVolumes.TryGetValue(name, out v) ? v : 1f;
	}

	public static void SetCategoryVolume(string name, float volume)
	{
		categoryVolumes[name] = volume;
		Host.Print("Sound: " + name + " volume " + volume.ToString(CultureInfo.InvariantCulture));
	}
}
