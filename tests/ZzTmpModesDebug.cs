using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ZzTmpModesDebug
{
	readonly ITestOutputHelper o;
	public ZzTmpModesDebug(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Where()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Scene.Build();
		Scene.Start("29");
		Engine.Run(0.5f);
		Scene.Rock();
		Engine.Run(1f);
		for (int i = 0; i < 60 && Time.timeScale > 0f; i++) Engine.Run(0.25f);
		o.WriteLine("t=" + Time.time);
		Transform sb = GameObject.Find("GamePlayHUD").transform.FindChild("PowerContainer/InGamePowerArrows/Shield/Power-Bg-Box");
		Vector3 p = UIManager.UIinstance.UICamera.WorldToScreenPoint(sb.position);
		o.WriteLine("shield " + p);
		Transform boy = GameObject.Find("InnocentBoy").transform;
		o.WriteLine("boy " + boy.position + " kin " + boy.rigidbody.isKinematic + " cons " + boy.rigidbody.constraints);
	}
}
