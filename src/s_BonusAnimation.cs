/*
 * Slides the object from its start x scaled by the aspect ratio to x 0 over one second, then out
 * to the mirrored side, and destroys it 3.5 s later.
 */
using UnityEngine;
using System.Collections;

public class s_BonusAnimation : MonoBehaviour 
{
	// Use this for initialization
	IEnumerator Start()
	{
		float endPosition = transform.position.x*AspectGetter.CurrentAspectRatio;
		transform.position = new Vector3(transform.position.x*AspectGetter.CurrentAspectRatio,0,-6.1f);

		iTween.MoveTo(gameObject,iTween.Hash("x",0,"time",1));
		yield return new WaitForSeconds(1);
		iTween.MoveTo(gameObject,iTween.Hash("x",-endPosition,"time",1));
		gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(3.5f);
	}
}
