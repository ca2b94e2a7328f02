/*
 * Spins the object around z without end and awards 47 points when an arrow hits it, at most once
 * per 0.2 seconds through the isScoreGiven flag and a delayed reset.
 */
using UnityEngine;

public class RotatedEyeScript : MonoBehaviour {

	bool isScoreGiven;
	void Start () {
		iTween.RotateTo (this.gameObject, iTween.Hash ("z", -720, "easeType", "linear", "loopType", "Loop", "time", 1.5f));
	}
	
	void OnCollisionEnter(Collision c)
    {
        if (!isScoreGiven && c.gameObject.name.Contains("Arrow"))
        {
            isScoreGiven = true;
            Invoke("ResetIsScoreGiven", 0.2f);
            ReadFullLevel.UpdateScore(47,true,c.transform.position );
        }
    }
    void ResetIsScoreGiven()
    {
        isScoreGiven = false;
    }
}
