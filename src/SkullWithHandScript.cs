/*
 * Scores hits on a skull, giving 71 points for arrows and 63 for anything else, with a 0.2 second
 * cooldown between scores.
 */
using UnityEngine;
using System.Collections;

public class SkullWithHandScript : MonoBehaviour {

	/// <summary>
	/// Starts true so that no score is given during the first half second after Start.
	/// </summary>
	bool isScoreGiven = true;

 IEnumerator Start(){
		// Only skulls placed with a y rotation above 0.5 degrees bob up and down by 0.9 units
		// after a 2 second delay; their y and x rotation is then cleared.
		if (transform.eulerAngles.y > 0.5f) {
            iTween.MoveTo(gameObject, iTween.Hash("y", 0.9f + transform.position.y, "loopType", "PingPong", "time", 1f, "delay", 2.0f, "easeType", "linear", "oncomplete", "SkulliTweenAnimation", "onstart", "StopAnimation"));
			transform.eulerAngles = new Vector3 (0, 0, transform.eulerAngles.z);
		}
		yield return new WaitForSeconds (0.5f);
		isScoreGiven = false;
     
	}
	void OnCollisionEnter(Collision c)
	{
		if (!isScoreGiven)
        {
			isScoreGiven = true;
			Invoke ("ResetIsScoreGiven", 0.2f);
			if (c.gameObject.name.Contains ("Arrow")) {
                ReadFullLevel.UpdateScore(71,true,c.transform.position );
			} else {
                ReadFullLevel.UpdateScore(63, true, c.transform.position);
			}
		
		}
	}
	void ResetIsScoreGiven()
	{
		isScoreGiven = false;
	}

}
