/*
 * Sticks an arrow into the first layer 12 or 13 object it touches, chosen by the parent arrow's
 * tag, reports to the parent ArrowScript, then removes itself.
 */
using UnityEngine;

public class ArrowColliderScript : MonoBehaviour
{
	bool isStuck;
	bool bounceValue;
	ArrowScript parentScript;
	string parentTag;
	public AudioClip a_arrowstuck;
	// Use this for initialization
	void Start()
	{
		parentScript = transform.parent.GetComponent<ArrowScript>();
		parentTag = transform.parent.tag;
	}

	void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.layer == 12 || (c.gameObject.layer == 13 && !isStuck))
		{
			// Poison arrows also leave pooled smoke that sounds only when SOUND_STATUS is 0 and
			// goes after 5 s.
			if (parentTag == "PoisonArrow")
			{
				collider.enabled = false;
				isStuck = true;
				StuckArrow(c.transform);
				Transform ps = InstantiatePoolObject.SpawnPoolObject("PoisonSmoke");
				if(Constants.SOUND_STATUS == 0)
				{
                    ps.audio.Play();
				}
				ps.position = transform.position;
				ps.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(5f,null);
			}
			else if (parentTag == "BounceArrow")
			{
				// Bounce arrows stick only once isArrowBounce is set, and bomb arrows never stick
				// here.
				if (parentScript.isArrowBounce)
				{
					collider.enabled = false;
					isStuck = true;
					StuckArrow(c.transform);
				}
			}
            else
            {
                if (parentTag != "BombArrow")
                {
                    collider.enabled = false;
                    isStuck = true;
                    StuckArrow(c.transform);
                }
            }
		}
	}

	void StuckArrow(Transform c)
	{
		// A layer 13 hit scores 77. Other hits parent the arrow to wood sticks, sea-saws or Tiki
		// so it moves with them.
		if (c.gameObject.layer == 13)
		{
			ReadFullLevel.UpdateScore(77, true, transform.position);
			DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(6,1);
			parentScript.StuckArrow(false, true);
		}
		else
		{
			if (c.name.Contains("WoodStick") || c.name.Contains("sea-saw"))
			{
				transform.parent.parent = c;
			}
			if (c.name == "Tiki")
			{
				transform.parent.parent = c;
			}
			parentScript.StuckArrow(true, false);
		}
		// Removes only this component, so later triggers are ignored.
		Destroy(this);
	}
}
