using UnityEngine;
using System.Collections;

/// <summary>
/// The missile of the homing-missile help screen (s_HelpLevel_5): once started it flies toward
/// the screen's zombie and, on reaching it, hides and has the screen swap the zombie for a corpse.
/// </summary>
public class s_HomingMissileHelp : MonoBehaviour
{
	public float speed = 7;

	private bool isUpdate = false;

	public void StartUpdate()
	{
		isUpdate = true;
	}

	void Update()
	{
		if(!isUpdate)
			return;

		s_HelpLevel_5 helpScreen = transform.parent.GetComponent<s_HelpLevel_5>();
		Transform zombie = helpScreen.Zombie;
		if(zombie != null)
		{
			float xDir = transform.position.x - zombie.position.x;
			float yDir = transform.position.y - zombie.position.y;
			if(Mathf.Sqrt(xDir * xDir + yDir * yDir) < 0.5f)
			{
				isUpdate = false;
				gameObject.SetActive(false);
				helpScreen.CreateRagdoll();
				return;
			}
			float angle = Mathf.Atan2(yDir,xDir) * Mathf.Rad2Deg;
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,0,angle + 90f), Time.deltaTime * 5);
		}
		transform.position += transform.up * speed * Time.deltaTime;
	}
}
