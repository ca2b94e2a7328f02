// Stand-in for 2D Toolkit's tk2dTextMesh (keeps its text; nothing is drawn).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;

	public void Commit()
	{
	}
}
