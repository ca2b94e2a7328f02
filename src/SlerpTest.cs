using UnityEngine;
using System.Collections;

/// <summary>
/// Added to a tap arrow that carries a ragdoll: the arrow turns smoothly back to upright.
/// </summary>
public class SlerpTest : MonoBehaviour
{
	public float speed = 2;

	void Update()
	{
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,0,0), Time.deltaTime * speed);
	}
}
