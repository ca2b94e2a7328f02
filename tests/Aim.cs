using System.Linq;
using UnityEngine;

// The bow's launch angle, in degrees from minAngle to 180, whose flight (12·cos, 14·sin units/s under
// gravity, from `from`) passes nearest the target moving at velocity within 3 s.
static class Aim
{
	public static float Angle(Vector3 from, Transform target, Vector3 velocity, float minAngle)
	{
		float best = float.MaxValue, bestAngle = 90f;
		for (float a = minAngle; a < 180f; a += 0.25f)
		{
			float r = a * Mathf.Deg2Rad;
			Vector3 v = new Vector3(12f * Mathf.Cos(r), 14f * Mathf.Sin(r), 0f), p = from;
			for (float t = 0f; t < 3f; t += 1f / 60f)
			{
				v += Physics.gravity / 60f;
				p += v / 60f;
				Vector3 at = target.position + velocity * t;
				float d = new Vector2(p.x - at.x, p.y - at.y).magnitude;
				if (d < best) { best = d; bestAngle = a; }
			}
		}
		return bestAngle;
	}

	// The chest of a balloon-mode flyer still hanging from its balloon and low enough to reach; null when none is.
	public static Transform FlyerChest()
	{
		GameObject flyer = GameObject.FindGameObjectsWithTag("FlyingZombie").FirstOrDefault(f => f.name == "FlyingZombie" && f.transform.FindChild("HangingZombie") && f.transform.position.y > -5f && f.transform.position.y < 2f);
		return flyer == null ? null : flyer.transform.FindChild("HangingZombie/Chest");
	}
}
