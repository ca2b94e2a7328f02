using UnityEngine;

/// <summary>
/// The level editor's scene (`dotnet run --project example -- editor <input...>`): the Main Camera
/// with LevelEditor and the mode drop-down, an "Edit" collider in front of it that EditLevel's click
/// reaches, the frame counter with its text, and a path's points (ZombiePointsScript: Cube1..Cube5,
/// each with a collider a mouse drag picks and the line to the next).
/// </summary>
public static partial class Scene
{
	public static GameObject EditButton, FrameCounter, PathPoints;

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

		// 5 units in front of the camera, where a drag puts a cube.
		PathPoints = Live("GhostZombiePoints", 0f, 0f, -10f);
		PathPoints.AddComponent<ZombiePointsScript>();
		float[] x = { -4.5f, -2.5f, -2f, -3.5f, -5f }, y = { -1f, -1f, -2.5f, -3.5f, -2.5f };
		for (int i = 0; i < 5; i++)
		{
			GameObject cube = Child(PathPoints, "Cube" + (i + 1), x[i], y[i]);
			cube.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
			cube.AddComponent<LineRenderer>();
		}
	}

	public static string EditorState()
	{
		return "mode: " + DropDown.defaultModeNumber + "\n"
			+ "masking: " + MainCamera.GetComponent<LevelEditor>().isMasking + "\n"
			+ "list open: " + LevelEditor.expandList + "\n"
			+ "loaded level: " + (Application.loadedLevelName == "" ? "none" : Application.loadedLevel.ToString()) + "\n"
			+ "fps: " + FrameCounter.GetComponent<FPSCounter>().txtFPS.text + "\n"
			+ "points:" + PointsState();
	}

	// Each cube's position and its line's ends.
	static string PointsState()
	{
		string state = "";
		foreach (Transform cube in PathPoints.transform)
		{
			LineRenderer line = cube.GetComponent<LineRenderer>();
			state += string.Format(System.Globalization.CultureInfo.InvariantCulture, " {0} ({1:0.0},{2:0.0}) line ({3:0.0},{4:0.0})-({5:0.0},{6:0.0});", cube.name,
				cube.position.x, cube.position.y, line.GetPosition(0).x, line.GetPosition(0).y, line.GetPosition(1).x, line.GetPosition(1).y);
		}
		return state;
	}
}
