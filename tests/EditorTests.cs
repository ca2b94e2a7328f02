using UnityEngine;
using Xunit;

// Jobs 28 and 29: the level editor's helpers and the frame counter, on the editor scene of the start.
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
}
