using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// On a TextMesh object: shows the localised text for an id, or a text already localised.
/// </summary>
public class LocaleText : MonoBehaviour
{
	// The id shown (for a text set through SetLocaleString, the id it was built from).
	public string textId;

	public void SetLocaleTextID(string id)
	{
		textId = id;
		SetText(LocaleManager.instance.GetLocaleString(id));
	}

	public void SetLocaleString(string text, string fontRefId)
	{
		textId = fontRefId;
		SetText(text);
	}

	public void SetLocaleFormattedTextID(string id, string placeholder, string value)
	{
		textId = id;
		SetText(LocaleManager.instance.GetLocaleString(id).Replace(placeholder, value));
	}

	public void SetLocaleFormattedTextID(string id, List<TextFormation> replacements)
	{
		textId = id;
		string text = LocaleManager.instance.GetLocaleString(id);
		foreach(TextFormation f in replacements)
		{
			text = text.Replace(f.placeholder, f.value);
		}
		SetText(text);
	}

	void SetText(string text)
	{
		GetComponent<TextMesh>().text = text;
	}
}
