using UnityEngine;
using Xunit;

// The level editor's helpers and the frame counter, on the editor scene of the start.
public class EditorTests
{
	static LevelEditor Editor()
	{
		DropDown.defaultModeNumber = 0;
		DropDown.listEntrySelected = 0;
		Scene.BuildEditor();
		Engine.Run(0.1f);
		return Scene.MainCamera.GetComponent<LevelEditor>();
	}

	[Fact]
	public void PickingAModeFromTheDropDownSetsMaskingAndNormalClearsIt()
	{
		LevelEditor editor = Editor();
		Scene.Play("tap:900,630");	// the header opens the list
		Engine.Run(0.1f);
		Scene.Play("tap:900,575");	// third row: Top Bottom Mode
		Assert.Equal(2, DropDown.defaultModeNumber);
		Assert.True(editor.isMasking);

		Scene.Play("tap:900,630");
		Engine.Run(0.1f);
		Scene.Play("tap:900,607");	// first row: Normal Mode
		Assert.Equal(0, DropDown.defaultModeNumber);
		Assert.False(editor.isMasking);
	}

	[Fact]
	public void ClickingEditLoadsSceneZeroAndAClickElsewhereDoesNothing()
	{
		Editor();
		Scene.Play("tap:100,320");
		Assert.Equal("", Application.loadedLevelName);
		Scene.Play("tap:672,320");
		Assert.Equal("Level0", Application.loadedLevelName);
	}

	[Fact]
	public void FrameCounterShowsFramesPerSecondEveryInterval()
	{
		Editor();
		Engine.Run(1f);
		FPSCounter counter = Scene.FrameCounter.GetComponent<FPSCounter>();
		Assert.Equal(60, counter.FramesPerSec);
		Assert.Equal("60 FPS", counter.txtFPS.text);
	}

	// The path's points (ZombiePointsScript). A drag beside every cube moves none; a drag
	// from Cube2 puts it under the mouse, 5 units in front of the camera, and the lines ending at
	// it (Cube1's and its own) follow.
	[Fact]
	public void DraggingAPathCubeMovesItAndItsLinesFollow()
	{
		Editor();
		Transform points = Scene.PathPoints.transform;
		Vector3[] before = new Vector3[5];
		for (int i = 0; i < 5; i++)
			before[i] = points.GetChild(i).position;
		Scene.Play("drag:480,160:600,448");	// beside every cube
		for (int i = 0; i < 5; i++)
			Assert.Equal(before[i], points.GetChild(i).position);

		Scene.Play("drag:320,256:480,448");	// from Cube2
		Transform cube2 = points.FindChild("Cube2");
		Assert.InRange(Vector3.Distance(new Vector3(0f, 2f, -10f), cube2.position), 0f, 0.01f);
		Assert.Equal(cube2.position, points.FindChild("Cube1").GetComponent<LineRenderer>().GetPosition(1));
		Assert.Equal(cube2.position, cube2.GetComponent<LineRenderer>().GetPosition(0));
		Assert.Equal(before[2], points.FindChild("Cube3").position);
	}
}
