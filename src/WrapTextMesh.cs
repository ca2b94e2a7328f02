using UnityEngine;
using System.Collections;
using System.Text;

/// <summary>
/// On a TextMesh object: breaks its text into lines of at most desiredWidthOfMesh characters,
/// at spaces (a longer word keeps its own line).
/// </summary>
public class WrapTextMesh : MonoBehaviour
{
	public int desiredWidthOfMesh = 20;

	public void Wrap()
	{
		TextMesh mesh = GetComponent<TextMesh>();
		string[] words = mesh.text.Replace('\n', ' ').Split(' ');
		StringBuilder wrapped = new StringBuilder();
		int lineLength = 0;
		foreach(string word in words)
		{
			if(word.Length == 0)
				continue;
			if(lineLength > 0 && lineLength + 1 + word.Length > desiredWidthOfMesh)
			{
				wrapped.Append('\n');
				lineLength = 0;
			}
			else if(lineLength > 0)
			{
				wrapped.Append(' ');
				lineLength++;
			}
			wrapped.Append(word);
			lineLength += word.Length;
		}
		mesh.text = wrapped.ToString();
	}
}
