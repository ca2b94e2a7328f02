// Stand-in for the Input.Touches plug-in's DragInfo: where the dragging finger is now (screen pixels).
using UnityEngine;

public class DragInfo
{
	public Vector2 pos;

	public DragInfo(Vector2 pos)
	{
		this.pos = pos;
	}
}
