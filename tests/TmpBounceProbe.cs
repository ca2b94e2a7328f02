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
		foreach (string s in new[] { "tap:384,339", "wait:6", "tap:800,64", "wait:1", "tap:384,339", "wait:6", "tap:800,64", "wait:4" })
			Scene.Play(s);
		int f = 0;
		Engine.PreUpdate += () => {
			f++;
			foreach (ArrowScript a in Object.FindObjectsOfType(typeof(ArrowScript)))
			{
				if (a.tag != "BounceArrow" || a.transform.parent == null || a.transform.parent.name != "GamePlayRootObject") continue;
				string cols = string.Join(",", new[]{a.transform}.Concat(a.transform.Cast<Transform>()).Where(t => t.collider != null).Select(t => t.name + ":" + t.gameObject.activeSelf + ":" + t.collider.enabled + ":" + t.collider.isTrigger + ":" + t.collider.materialField?.bounciness));
				o.WriteLine(f + " pos " + a.transform.position + " rot " + a.transform.eulerAngles.z + " v " + (a.rigidbody ? a.rigidbody.velocity.ToString() : "norb") + " bounce " + a.isArrowBounce + " " + cols);
			}
		};
		foreach (string s in new[] { "wait:0.1", D, "wait:0.6", D, "wait:0.6", D, "wait:0.6", D, "wait:0.3" })
		{
			o.WriteLine("> " + s + " current " + ReadFullLevel.CurrentArrow);
			Scene.Play(s);
		}
		o.WriteLine(Scene.State());
	}
}
