using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class TmpBounceProbe
{
	readonly ITestOutputHelper o;
	public TmpBounceProbe(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Probe()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Scene.Build();
		Scene.Save("fresh");
		Scene.Start("47");
		Engine.Run(0.5f);
		string D = "drag:160,240:60,204";
		foreach (string s in new[] { "tap:384,339", "wait:6", "tap:800,64", "wait:1", "tap:384,339", "wait:6", "tap:800,64", "wait:4", D, "wait:0.6", D, "wait:0.6", D, "wait:0.6" })
			Scene.Play(s);
		o.WriteLine("now " + ReadFullLevel.CurrentArrow);
		Scene.Play(D);
		foreach (ArrowScript x in Object.FindObjectsOfType(typeof(ArrowScript))) o.WriteLine(x.name + " " + x.tag + " " + x.transform.position + " parent " + x.transform.parent?.name + " rb " + (x.rigidbody ? x.rigidbody.isKinematic + " " + x.rigidbody.velocity : "none"));
		ArrowScript a = (ArrowScript)Object.FindObjectsOfType(typeof(ArrowScript)).First(x => ((ArrowScript)x).tag == "BounceArrow");
		for (int f = 0; f < 40 && a != null; f++)
		{
			Engine.Step();
			if (a == null) break;
			string cols = string.Join(",", new[]{a.transform}.Concat(a.transform.Cast<Transform>()).Where(t => t.collider != null).Select(t => t.name + ":" + t.gameObject.activeSelf + ":" + t.collider.enabled + ":" + t.collider.isTrigger + ":" + t.collider.materialField?.bounciness));
			o.WriteLine(f + " pos " + a.transform.position + " rot " + a.transform.eulerAngles + " v " + (a.rigidbody ? a.rigidbody.velocity.ToString() : "norb") + " bounce " + a.isArrowBounce + " tip " + a.transform.FindChild("ArrowTip")?.gameObject.activeSelf + " " + cols);
		}
		o.WriteLine(Scene.State());
	}
}
