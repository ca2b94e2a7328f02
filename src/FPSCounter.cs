using UnityEngine;

/// <summary>
/// Counts frames and, every `frequency` seconds, sets FramesPerSec and shows it in txtFPS.
/// </summary>
public class FPSCounter : MonoBehaviour 
{
	public TextMesh txtFPS;
	public int FramesPerSec { get; protected set; }
	public float frequency = 0.5f; 
	private int frames;
	private float elapsed;
	
	void Update () {
		frames++;
		elapsed += Time.deltaTime;
		if (elapsed >= frequency) {
			FramesPerSec = Mathf.RoundToInt(frames / elapsed);
			txtFPS.text = FramesPerSec + " FPS";
			frames = 0;
			elapsed = 0;
		}
	}
}
