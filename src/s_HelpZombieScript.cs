/*
 * When a collider whose name contains Arrow, and which is not tagged DrillArrow, enters, a pooled
 * HelpScreenZombie takes this object's place and holds the arrow, now kinematic. The parent then
 * receives DestroyZombie, and this object hides.
 */
using UnityEngine;

public class s_HelpZombieScript : MonoBehaviour {
	
	void OnTriggerEnter(Collider c)
    {		
		if(c.name.Contains("Arrow") && c.tag != "DrillArrow") {
			Transform t = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
			t.parent= transform.parent;
			t.localPosition= transform.localPosition;		
			c.transform.parent=t;
			c.rigidbody.isKinematic = true;
            transform.parent.SendMessage("DestroyZombie", t.gameObject);
            gameObject.SetActive(false);
		}
	}
}
