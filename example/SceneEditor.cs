using UnityEngine;

/// <summary>
/// The level editor's scene (`dotnet run --project example -- editor <input...>`): the Main Camera
/// with LevelEditor and the mode drop-down, an "Edit" collider in front of it that EditLevel's click
/// reaches, and the frame counter with its text.
/// </summary>
public static partial class Scene
{
	public static GameObject EditButton, FrameCounter;

	public static void BuildEditor()
	{
		Engine.Reset();
		MainCamera = Live("Main Camera", 0, 0, -15);
		MainCamera.tag = "MainCamera";
		MainCamera.AddComponent<Camera>().orthographicSize = 5f;
		MainCamera.AddComponent<LevelEditor>();
		MainCamera.AddComponent<DropDown>();
		MainCamera.AddComponent<EditLevel>();

		// 7 units in front of the camera: within EditLevel's 10-unit ray.
		EditButton = Live("Edit", 3f, 0f, -8f);
		EditButton.AddComponent<BoxCollider>().size = new Vector3(2f, 1f, 1f);

		FrameCounter = Live("FPS", -6f, 4.5f, -8f);
		FrameCounter.AddComponent<FPSCounter>().txtFPS = FrameCounter.AddComponent<TextMesh>();
	}

	public static string EditorState()
	{
		return "mode: " + DropDown.defaultModeNumber + "\n"
			+ "masking: " + MainCamera.GetComponent<LevelEditor>().isMasking + "\n"
			+ "list open: " + LevelEditor.expandList + "\n"
			+ "loaded level: " + (Application.loadedLevelName == "" ? "none" : Application.loadedLevel.ToString()) + "\n"
			+ "fps: " + FrameCounter.GetComponent<FPSCounter>().txtFPS.text;
	}
}
