using UnityEngine;

/// <summary>
/// The text field, frame counter and sample interval are declared, but Update is empty and never
/// sets them.
/// </summary>
public class FPSCounter : MonoBehaviour 
{
	public TextMesh txtFPS;
	public int FramesPerSec { get; protected set; }
	public float frequency = 0.5f; 
	
	void Update () {
	}
}
