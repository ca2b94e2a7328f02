using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenFlowTests
{
	static Vector2 OnScreen(Transform button)
	{
		Vector3 p = UIManager.UIinstance.UICamera.WorldToScreenPoint(button.position);
		return new Vector2(p.x, p.y);
	}

	// Boost screen pushed; Let's Rock (SpinManager) goes next to gameplay and pops it; level 1's
	// help (HelpManager) is pushed and closed as its OK button does; the arrows run out
	// (GamePlayCameraScript pushes the rescue screen); declining closes it and the level fail
	// screen comes next.
	[Fact]
	public void BoostThenRescueDeclinedThenLevelFail()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Scene.Build();
		GameObject boost = Scene.Start("1");
		Engine.Run(0.5f);
		Assert.Same(boost, UIManager.UIinstance.FlowStack.Peek());

		Scene.Tap(OnScreen(boost.transform.FindChild("ExtraScreens/btn-letsrock")));
		Engine.Run(3f);
		Assert.False(boost.activeSelf);
		Assert.DoesNotContain(boost, UIManager.UIinstance.FlowStack);
		Assert.True(Constants.isPlayingGame);

		GameObject help = UIManager.UIinstance.FlowStack.Peek();
		Assert.Equal("HelpDialog-1", help.name);
		UIManager.UIinstance.OnCloseButtonPressed();
		Engine.Step();
		Assert.True(help == null);

		Constants.total_no_of_arrows = 0;
		GameObject.Find("GamePlayRootObject").GetComponent<GamePlayCameraScript>().CallLevelFailedWithDelay(0f, "Zombies Killed");
		GameObject rescue = UIManager.UIinstance.FlowStack.Peek();
		Assert.Equal("RescueScreen-Arrow", rescue.name);
		Assert.Equal("Zombies Killed", rescue.GetComponent<s_ArrowRescueScreen>().failMsg);

		Scene.Tap(OnScreen(rescue.transform.FindChild("btn-close")));
		Engine.Run(0.5f);
		Assert.True(rescue == null);
		Assert.True(Constants.isLevelFailed);
		Assert.Equal("LevelFail", Scene.TopScreen().name);
		Assert.Single(UIManager.UIinstance.FlowStack.Where(s => s != null));
	}
}
