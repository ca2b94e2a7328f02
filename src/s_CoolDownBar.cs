/*
 * Shrinks the clipped sprite's height from 1 in 0.1 s ticks, then re-shows the parent power's
 * value-bg when its count is used up, and destroys itself; StartAnimation must run first to cache
 * the sprite.
 */
using UnityEngine;
using System.Collections;

public class s_CoolDownBar : MonoBehaviour 
{
	private tk2dClippedSprite sprite;
	
	// Use this for initialization
	public void StartAnimation(float coolDownTime,bool isStartCoolDown=false) {
		sprite = GetComponent<tk2dClippedSprite>();
		if(isStartCoolDown)
			StartCoroutine(StartCoolDown(coolDownTime));
	}
	
	IEnumerator StartCoolDown(float coolDownTime)
	{
		// For coolDownTime 5, dropPerSecond is 0.2 and each tick removes 0.02, so the loop runs
		// for about 45 ticks, or about 4.5 s.
		float value = 1,dropPerSecond = value/coolDownTime;
		while(value >0.1f)
		{
			yield return new WaitForSeconds(0.1f);
			value -= dropPerSecond*0.1f;
			sprite.ClipRect = new Rect(0,0,1,value);
		}
		// Levels 6 and 29 skip this step.
		if(Constants.CURRENT_LEVEL != 6 && Constants.CURRENT_LEVEL != 29)
		{
			switch(transform.parent.name)
			{ 
				case "SlowDown":
					if(Constants.slowDownCnt <= 0)
						transform.parent.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(true);
					break;
				case "Shield":
					if(Constants.shieldCnt <= 0)
						transform.parent.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(true);
					break;
			}
		}
		Destroy(gameObject);
	}

}
