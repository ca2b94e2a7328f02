/*
 * Spins the object endlessly and uses its starting tilt to choose a back-and-forth slide, scoring
 * 67 per arrow hit at most once in any 0.2 second window.
 */
using UnityEngine;

public class MovingHandScript : MonoBehaviour
{
	bool isScoreGiven;

	void Start ()
	{
		iTween.RotateTo(gameObject, iTween.Hash("z", -720, "easeType", "linear", "loopType", "Loop", "time", 1f));

		// The tilt encodes the travel. An x tilt of 3 degrees moves the object 3 units right over
		// 3 seconds and back, and 357 degrees moves it 3 units left. A y tilt does the same
		// vertically, and only the first matching case applies.
		if (transform.eulerAngles.x > 0.5f && transform.eulerAngles.x < 10f)
		{
			iTween.MoveTo(gameObject, iTween.Hash("x", transform.position.x + transform.eulerAngles.x, "loopType", "PingPong", "time", transform.eulerAngles.x, "delay", 1f, "easeType", "linear"));
		}
		else if (transform.eulerAngles.x > 350f && transform.eulerAngles.x < 359.5f)
		{
			iTween.MoveTo(gameObject, iTween.Hash("x", transform.position.x - (360f - transform.eulerAngles.x), "loopType", "PingPong", "time", 360f - transform.eulerAngles.x, "delay", 1f, "easeType", "linear"));
		}
		else if (transform.eulerAngles.y > 0.5f && transform.eulerAngles.y < 10f)
		{
			iTween.MoveTo(gameObject, iTween.Hash("y", transform.position.y + transform.eulerAngles.y, "loopType", "PingPong", "time", transform.eulerAngles.y, "delay", 1f, "easeType", "linear"));
		}
		else if (transform.eulerAngles.y > 350f && transform.eulerAngles.y < 359.5f)
		{
			iTween.MoveTo(gameObject, iTween.Hash("y", transform.position.y - (360f - transform.eulerAngles.y), "loopType", "PingPong", "time", 360f - transform.eulerAngles.y, "delay", 1f, "easeType", "linear"));
		}

		// x and y are zeroed after being read, so the tilt only chooses the motion and the object
		// keeps just its z spin.
		transform.eulerAngles = new Vector3(0,0,transform.eulerAngles.z);

	}

	void OnCollisionEnter(Collision c)
	{
		// isScoreGiven blocks further scores until ResetIsScoreGiven runs 0.2 seconds later, so
		// several contacts from one arrow count once.
		if(!isScoreGiven)
		if (c.gameObject.name.Contains("Arrow"))
		{
			isScoreGiven=true;
			Invoke("ResetIsScoreGiven",0.2f);
            ReadFullLevel.UpdateScore(67, true, c.transform.position);

		}
	}
	
	void ResetIsScoreGiven()
	{
		isScoreGiven = false;
	}
}
