using UnityEngine;
using System.Collections;

/// <summary>
/// A placeholder and the value that replaces it in a formatted locale text, e.g. "###" and "3".
/// </summary>
public class TextFormation
{
	public string placeholder;
	public string value;

	public TextFormation(string placeholder, string value)
	{
		this.placeholder = placeholder;
		this.value = value;
	}
}
