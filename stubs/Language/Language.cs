// Replacement for the Language localisation plug-in: the text for a key from the strings file
// Resources/Language (lines of key=text).
using System.Collections.Generic;
using UnityEngine;

public static class Language
{
	static Dictionary<string, string> strings;

	public static string Get(string key)
	{
		if (strings == null)
		{
			strings = new Dictionary<string, string>();
			TextAsset file = Resources.Load("Language", typeof(TextAsset)) as TextAsset;
			if (file == null) Debug.LogWarning("Language strings not found");
			else foreach (string line in file.text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) strings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
			}
		}
		string text;
		if (strings.TryGetValue(key, out text)) return text;
		Debug.LogWarning("No text for key " + key);
		return key;
	}
}
