/*
 * Plays a scripted bomb-arrow help demo that runs once StartBowClick is called. Two placeholder
 * zombies appear, the bow back is pulled and released, and the arrow is launched with a computed
 * velocity while ArrowRotation keeps it facing its path. After 0.3 s the placeholders are swapped
 * for pooled zombies, the arrow is hidden and a pooled blast plays where it was. Three seconds
 * later the pooled zombies are destroyed and control passes to the parent's s_HelpLevel_12.
 * OnEnable must run first, because it caches the bow and arrow transforms the coroutines use.
 */
using UnityEngine;
using System.Collections;

public class s_BombArrowHelp : MonoBehaviour 
{
	private Transform Arrow,bowBack;
	private Vector3 oldPos,newPos;
	public Transform Zombie1,Zombie2;

	void OnEnable()
	{
		// Assumes the hierarchy Bow/Back/Arrow under this object.
		bowBack = transform.FindChild("Bow").FindChild("Back");
		Arrow = bowBack.FindChild("Arrow");

		transform.FindChild("Text").GetChild(0).GetComponent<LocaleText>().SetLocaleTextID("Inst_9_4");
		transform.FindChild("Text").GetChild(0).GetComponent<WrapTextMesh>().Wrap();
	}

	public void StartBowClick()
	{
		// Started by name so that it can also be stopped by name.
		StartCoroutine("OnBowClick");
	}

	public IEnumerator OnBowClick()
	{
		Zombie1.gameObject.SetActive(true);
		Zombie2.gameObject.SetActive(true);
		Arrow.eulerAngles = bowBack.eulerAngles;
		Arrow.gameObject.SetActive(true);
		Arrow.parent = bowBack;
		Arrow.localPosition = new Vector3(0,1,0);
		yield return new WaitForSeconds(1);
		// Pulls the back to local y -0.6; the 0.51 s wait lets this 0.5 s tween finish before the
		// release tween starts.
		iTween.MoveTo(bowBack.gameObject,iTween.Hash("y",-0.6f,"time",0.5f,"easetype","linear","islocal",true));
		yield return new WaitForSeconds(0.51f);
		iTween.MoveTo(bowBack.gameObject,iTween.Hash("y",-0.5f,"time",0.3f,"easetype","linear","islocal",true));

		Arrow.rigidbody.isKinematic = false;
		float diffX = Arrow.position.x - bowBack.position.x;
		float diffY = Arrow.position.y - bowBack.position.y;
		// Launch direction is the world-space angle from bowBack to the arrow; an arrow straight
		// above gives π/2 and a velocity of (0, 14, 0), since 35 × 0.4 = 14.
		float Angle = Mathf.Atan2(diffY, diffX);
		Arrow.rigidbody.isKinematic = false;
		Arrow.parent = transform;
		Arrow.localPosition = new Vector3(Arrow.localPosition.x,Arrow.localPosition.y,-0.05f);
		Arrow.rigidbody.velocity = new Vector3(Mathf.Cos(Angle) * 30 * 0.4f, Mathf.Sin(Angle) * 35 * 0.4f,0);
		// Seeding both positions to the launch point makes ArrowRotation's first delta start here.
		newPos = Arrow.position;
		oldPos = newPos;
		StartCoroutine("ArrowRotation");
		yield return new WaitForSeconds(0.3f);
		
		Transform zombie1 = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
		zombie1.parent = transform;
		zombie1.position = Zombie1.position;
		zombie1.localScale = Vector3.one;
		Zombie1.gameObject.SetActive(false);
		Transform zombie2 = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
		zombie2.parent = transform;
		zombie2.position = Zombie2.position;
		zombie2.localScale = Vector3.one;
		Zombie2.gameObject.SetActive(false);
		Arrow.gameObject.SetActive(false);
		Transform arrowBlast = InstantiatePoolObject.SpawnPoolObject("ArrowDetonator");
		// The blast and each of its direct children are moved to layer 17.
		arrowBlast.gameObject.layer = 17;
		foreach (Transform particle in arrowBlast)
		{
			particle.gameObject.layer = 17;
		}
		arrowBlast.parent = transform;
		arrowBlast.localPosition = Arrow.localPosition;
		arrowBlast.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2);
		Arrow.rigidbody.isKinematic = true;
		StopCoroutine("ArrowRotation");
		yield return new WaitForSeconds(3);

		Arrow.parent = bowBack;
		Destroy(zombie1.gameObject);
		Destroy(zombie2.gameObject);

		StopCoroutine("OnBowClick");
		transform.parent.GetComponent<s_HelpLevel_12>().StartShapeCutterHelp();
	}
	
	/// <summary>
	/// Every 0.01 s, turns the step between the last two arrow positions into degrees and rotates
	/// the arrow so its local up axis points along the motion. A step of zero length gives 0 and is
	/// skipped, which keeps the last rotation. The loop ends once the arrow is inactive.
	/// </summary>
	private IEnumerator ArrowRotation()
	{
		while(true)
		{
			if(Arrow.gameObject.activeInHierarchy)
			{
				oldPos =  new Vector3(newPos.x,newPos.y,0);
				newPos = new Vector3(Arrow.position.x,Arrow.position.y,0);
				float angle = Mathf.Atan2(newPos.y - oldPos.y, newPos.x - oldPos.x) * 57.29578f;
				if(angle!=0)
					Arrow.rigidbody.rotation = Quaternion.Euler(new Vector3(0,0, angle-90));
			}else{
				break;
			}
			yield return new WaitForSeconds(0.01f);
		}
	}

}
