using UnityEngine;

/// <summary>
/// The jet platform, placed by level 37: "Prefabs/MovingJet" (ZombieWithPlatformScript,
/// the collider a zombie lands on and an arrow hits, its jets "SideJetFire1", "SideJetFire2",
/// "DownJetFire1"), and "Prefabs/FallingZombieWithoutRagdoll", a plain zombie that is a falling
/// body (ZombieWithoutRagdoll stands kinematic where the levels put it, in the air), so that placed
/// just above a platform it lands on it and rides along; its name is in no score table.
/// </summary>
public static partial class Scene
{
	static readonly bool platformAdded = AddBuilder(BuildPlatform) && AddStateLine(PlatformState);

	// Each platform: where it is, the jets firing, the zombies riding it.
	static string PlatformState()
	{
		string state = "";
		foreach (ZombieWithPlatformScript p in UnityEngine.Object.FindObjectsOfType<ZombieWithPlatformScript>())
		{
			string jets = "", riders = "";
			foreach (Transform child in p.transform)
			{
				ParticleSystem jet = child.GetComponent<ParticleSystem>();
				if (jet != null && jet.isPlaying)
					jets += " " + jet.name;
				else if (child.GetComponent<ZombieScript>() != null)
					riders += string.Format(System.Globalization.CultureInfo.InvariantCulture, " {0} at ({1:0.0},{2:0.0})", child.name, child.position.x, child.position.y);
			}
			state += string.Format(System.Globalization.CultureInfo.InvariantCulture, " {0} at ({1:0.0},{2:0.0}), jets firing:{3}, riding:{4};", p.name, p.transform.position.x, p.transform.position.y,
				jets == "" ? " none" : jets, riders == "" ? " none" : riders);
		}
		return "jet platforms:" + (state == "" ? " none" : state);
	}

	static void BuildPlatform()
	{
		GameObject jet = Prefab("Prefabs/MovingJet", 0, 0, 0);
		Box(jet, 2f, 0.4f);
		jet.AddComponent<ZombieWithPlatformScript>();
		Child(jet, "SideJetFire1", -1.1f, 0f).AddComponent<ParticleSystem>().playOnAwake = false;
		Child(jet, "SideJetFire2", 1.1f, 0f).AddComponent<ParticleSystem>().playOnAwake = false;
		Child(jet, "DownJetFire1", 0f, -0.3f).AddComponent<ParticleSystem>().playOnAwake = false;

		BuildZombie("FallingZombieWithoutRagdoll").rigidbody.isKinematic = false;
	}
}
