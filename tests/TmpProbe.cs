using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class TmpProbe
{
	readonly ITestOutputHelper o; public TmpProbe(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Probe()
	{
		Engine.Reset(); PlayerPrefs.DeleteAll();
		Scene.Build(); Scene.Start("9"); Engine.Run(0.5f);
		Scene.Tap(new Vector2(800, 64)); Engine.Run(5f);
		Scene.Tap(new Vector2(864, 96)); Engine.Run(1f);
		Scene.Drag(new Vector2(160, 240), new Vector2(46, 203)); Engine.Run(6f);
		GameObject p = Scene.TopScreen();
		o.WriteLine(p.name + " " + p.transform.position + " parent " + (p.transform.parent ? p.transform.parent.name : "-"));
		Transform bomb = p.transform.FindChild("BlastArrowHelp");
		Transform saw = p.transform.FindChild("ShapeCutterArrowHelp");
		for (int i = 0; i < 40; i++)
		{
			Engine.Run(0.3f);
			string n = string.Join(",", UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith("ArrowDet") || t.name.StartsWith("HelpScreenZ") || t.name == "ArrowLineRenderer").Select(t => t.name + "<" + (t.parent ? t.parent.name : "") ));
			o.WriteLine(Time.time + " bombZ1 " + bomb.FindChild("Zombie1").gameObject.activeSelf + " bomb? " + (bomb!=null) + " saw? " + (saw!=null) + " bombArrow " + (bomb.FindChild("Bow/Back/Arrow") ? bomb.FindChild("Bow/Back/Arrow").gameObject.activeSelf.ToString() : "moved") + " " + bomb.FindChild("Bow/Back").localPosition
			 + " sawZ1 " + saw.FindChild("Zombie1").gameObject.activeSelf + " sawArrow " + (saw.FindChild("Bow/Back/Arrow") ? saw.FindChild("Bow/Back/Arrow").gameObject.activeSelf.ToString() : "moved") + " ok " + p.transform.FindChild("btn-helpok").gameObject.activeSelf + " " + n);
		}
	}
}
