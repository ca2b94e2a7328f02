/*
 * During its first 0.5 s the basket catches any colliding object whose name contains Zombie,
 * parents it, zeroes its rotation and 0.2 s later sets its local height and scale; the component
 * then removes itself.
 */
using UnityEngine;
using System.Collections;

public class ZeppelinBasketScript : MonoBehaviour
{
	bool isClosed;
	IEnumerator Start()
	{
		yield return new WaitForSeconds(0.5f);
		isClosed=true;
		Destroy(this,0.2f);
	}
	void OnCollisionEnter(Collision c)
	{
		if(!isClosed && c.gameObject.name.Contains("Zombie"))
		{
			c.transform.parent = this.transform;
			c.transform.eulerAngles=Vector3.zero;			
			c.transform.localEulerAngles=Vector3.zero;			
			StartCoroutine(ManageScale(c.transform));
		}
	}
	
	IEnumerator ManageScale(Transform zombie)
	{
		yield return new WaitForSeconds(0.2f);
			zombie.localPosition = new Vector3(zombie.localPosition.x,0.75f,zombie.localPosition.z);
			zombie.localScale = new Vector3(0.825f,0.825f,1f);
	}
}
