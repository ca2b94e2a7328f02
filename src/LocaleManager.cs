using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's texts by id, read on first use from Resources Locale/en: a plain text file with one
/// "id=text" per line (blank lines and lines starting with # are skipped). Placeholders such as ###
/// and @@@ stay in the text for the callers to replace.
/// </summary>
public class LocaleManager
{
	static LocaleManager _instance;
	Dictionary<string, string> strings = new Dictionary<string, string>();

	public static LocaleManager instance
	{
		get
		{
			if(_instance == null)
				_instance = new LocaleManager();
			return _instance;
		}
	}

	LocaleManager()
	{
		Object file = Resources.Load("Locale/en");
		if(file == null)
		{
			Debug.LogError("LocaleManager: Resources Locale/en not found");
			return;
		}
		foreach(string raw in file.ToString().Split('\n'))
		{
			string line = raw.Trim();
			int eq = line.IndexOf('=');
			if(line.Length == 0 || line.StartsWith("#") || eq <= 0)
				continue;
			strings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
		}
	}

	// The text for id; an unknown id is logged and returned as it is.
	public string GetLocaleString(string id)
	{
		string text;
		if(id != null && strings.TryGetValue(id, out text))
			return text;
		Debug.LogWarning("LocaleManager: no text for " + id);
		return id;
	}
}
