/*
 * When the bow's anchor enters this trigger, this marks the bow as attached, bumps challenge
 * counter 32 and disables its own collider so the attachment happens once. It then reparents the
 * anchor's parent under this object and sets its local z to 0.1 or -0.1, depending on which side
 * of x = 0 this object sits.
 */
using UnityEngine;

public class ShipAnchorScript : MonoBehaviour {

	
	void OnTriggerEnter(Collider c)
    {
		if(c.gameObject.name == "BowAnchor")
        {
            ReadFullLevel.isBowAttached = true;
            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(32,1);
			collider.enabled=false;
			transform.localScale = Vector3.one;
			c.transform.parent.parent = transform;
			if (transform.position.x < 0) {
				c.transform.parent.localPosition = new Vector3 (c.transform.parent.localPosition.x, c.transform.parent.localPosition.y, 0.1f);
			} else {
				c.transform.parent.localPosition = new Vector3 (c.transform.parent.localPosition.x, c.transform.parent.localPosition.y, -0.1f);
			}
		}
		
	}
}
