/*
 * Shows one bow shot that leaves a drawn trail. OnEnable finds the bow and arrow, sets up the text
 * and rebuilds two path terrains, and StartBowClick begins the shot. OnBowClick launches the arrow
 * while UpdateShapeTajectory draws the trail and ArrowRotation aims it. It then swaps both targets
 * for pooled copies, cleans up, and calls StartBlastArrowHelp on the parent's s_HelpLevel_12.
 */
using UnityEngine;
using System.Collections;

public class s_ShapeCutterArrowHelp : MonoBehaviour {
	Transform Arrow;
	Transform bowBack;
	public Transform Zombie1;
	public Transform Zombie2;
	Vector3 oldPos;
	Vector3 newPos;
	public Material shapeMaterial;
	void OnEnable()
	{
		bowBack=transform.FindChild("Bow").FindChild("Back");
		Arrow=bowBack.FindChild("Arrow");
		TextMesh textMesh= transform.FindChild("Text").GetChild(0).GetComponent<TextMesh>();
		textMesh.characterSize=0.07f;		
		transform.FindChild("Text").GetChild(0).GetComponent<LocaleText>().SetLocaleTextID("Inst_9_3");
		transform.FindChild("Text").GetChild(0).GetComponent<WrapTextMesh>().Wrap();
		TrajectorySimulation.trajectoryZpos = -8.01f;
		
		Transform pathterrain = transform.FindChild("Obstacles/Shape1");
		pathterrain.GetComponent<Ferr2DT_PathTerrain>().RecreatePath();
		pathterrain = transform.FindChild("Obstacles/Shape2");
		pathterrain.GetComponent<Ferr2DT_PathTerrain>().RecreatePath();
	}
	
	public void StartBowClick()
	{
		StartCoroutine("OnBowClick");
	}
	
	/// <summary>
	/// The launch comes at 1.51 s. Zombie1 is replaced 0.2 s later, and at 0.4 s the arrow is
	/// frozen and hidden and Zombie2 is replaced. Three seconds after that, the trail and both
	/// copies are destroyed.
	/// </summary>
	public IEnumerator OnBowClick()
	{	
		Zombie1.gameObject.SetActive(true);
		Arrow.gameObject.SetActive(true);	
		Arrow.eulerAngles=bowBack.eulerAngles;		
		Arrow.gameObject.SetActive(true);
		Arrow.parent=bowBack;
		Arrow.localPosition=new Vector3(0,1,0);
		yield return new WaitForSeconds(1);
		iTween.MoveTo(bowBack.gameObject, iTween.Hash("y", -0.6f, "time", 0.5f, "easetype","linear", "islocal",true));
		yield return new WaitForSeconds(0.51f);
		iTween.MoveTo(bowBack.gameObject, iTween.Hash("y", -0.5f, "time", 0.3f, "easetype","linear", "islocal",true));
	    Arrow.rigidbody.isKinematic =false;	 
	    
		float diffX = Arrow.position.x - bowBack.position.x;
		float diffY = Arrow.position.y - bowBack.position.y;
		float Angle = Mathf.Atan2(diffY, diffX);
		Arrow.rigidbody.isKinematic =false;
		Arrow.parent=transform;
		Arrow.localPosition=new Vector3(Arrow.localPosition.x,Arrow.localPosition.y,-0.1f);
		// The direction runs from the bow back to the arrow, with x scaled by 12 and y by 14, so
		// at 90° the velocity is (0, 14, 0).
		Arrow.rigidbody.velocity= new Vector3(Mathf.Cos(Angle)*30*0.4f, Mathf.Sin(Angle)*35*0.4f, 0);	
		newPos = Arrow.position;
		oldPos = newPos;
		// Both start by name, so ArrowRotation can be stopped by name when the arrow is hidden.
		StartCoroutine("UpdateShapeTajectory");
		StartCoroutine("ArrowRotation");
	
		yield return new WaitForSeconds(0.2f);
	    
		Transform dieParticle= InstantiatePoolObject.SpawnPoolObject("ZombieDieParticle");
		dieParticle.parent = transform;
		dieParticle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2,null);
		// The particle sits 0.1 left of Zombie1. Like the detonator, it is handed to
		// AutoDestroyScript instead of being destroyed here.
		dieParticle.position=new Vector3(Zombie1.position.x-0.1f,Zombie1.position.y,Zombie1.position.z);	
		ChangeLayer(dieParticle);	
	    Transform zombie1 = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
		zombie1.parent = transform;
		zombie1.position=Zombie1.position;
		zombie1.localScale = Vector3.one;
		Zombie1.gameObject.SetActive(false);
	    yield return new WaitForSeconds(0.2f);
		Transform arrowBlast= InstantiatePoolObject.SpawnPoolObject("ArrowDetonator");
		arrowBlast.gameObject.layer=17;
		foreach(Transform child in arrowBlast)
		{
			child.gameObject.layer=17;
		}	
		arrowBlast.parent = transform;
		arrowBlast.localPosition=Arrow.localPosition;
		arrowBlast.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2,null);
	    Arrow.rigidbody.isKinematic =true;
	 	Arrow.gameObject.SetActive(false);
		StopCoroutine("ArrowRotation");
		Transform zombie2 = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
		zombie2.parent = transform;
		zombie2.position=Zombie2.position;
		zombie2.localScale = Vector3.one;
		Zombie2.gameObject.SetActive(false);
		yield return new WaitForSeconds(3);
		// This is the object that UpdateShapeTajectory named. Its 15 vertices finish about 1.5 s
		// after launch, so the trail is complete by this point.
		Destroy(transform.FindChild("ArrowLineRenderer").gameObject);
		Arrow.rigidbody.isKinematic =true;
		StopCoroutine("ArrowRotation");
	 	Arrow.gameObject.SetActive(false);
		Destroy(zombie1.gameObject);
		Destroy(zombie2.gameObject);
		StopCoroutine("OnBowClick");		
		// The parent must carry an s_HelpLevel_12 component.
		transform.parent.GetComponent<s_HelpLevel_12>().StartBlastArrowHelp();
	}
	
	/// <summary>
	/// Every 0.01 s the angle of the last step, minus 90, turns the arrow's up axis along its
	/// flight. Because oldPos and newPos start out equal, the first step has no angle and is
	/// skipped.
	/// </summary>
	IEnumerator ArrowRotation()
	{
		
		while(1==1)
		{	
			if(Arrow.gameObject.activeInHierarchy)
			{  
		       oldPos = new Vector3(newPos.x, newPos.y, 0);
	          newPos = new Vector3(Arrow.position.x, Arrow.position.y, 0);		 		
      		  float angle = Mathf.Atan2(newPos.y - oldPos.y, newPos.x - oldPos.x) * Mathf.Rad2Deg;
      		  if(angle != 0)
      			  Arrow.rigidbody.rotation = Quaternion.Euler(new Vector3(0f, 0, angle-90f));
			}else
				break;			
		  
			yield return new WaitForSeconds(0.01f);
		}
	}
	/// <summary>
	/// Builds a trail on layer 17 with one vertex every 0.1 s. i runs from 1 to 15, and vertex i-1
	/// takes the arrow's x and y at that moment.
	/// </summary>
	IEnumerator UpdateShapeTajectory()
	{
		GameObject ShapeCutterArrowEffect = new GameObject();
     	ShapeCutterArrowEffect.layer=17;
	    ShapeCutterArrowEffect.name = "ArrowLineRenderer";
		ShapeCutterArrowEffect.transform.parent=transform;
		ShapeCutterArrowEffect.AddComponent<LineRenderer>();	
		LineRenderer ln=ShapeCutterArrowEffect.GetComponent<LineRenderer>();	
		ln.SetWidth(0.3f,0.3f);
		ln.material=shapeMaterial;		
		int i=0;
		ln.SetVertexCount(i);
		while(i<=14)
		{
			i++;
			ln.SetVertexCount(i);
			// The first and fifteenth vertices sit at z -7.98 and the others at -8.05. Vertices
			// sampled after the arrow is frozen at 0.4 s repeat its stopped position.
			if(i-1==0 || i==15) {
			ln.SetPosition(i-1,new Vector3(Arrow.transform.position.x,Arrow.transform.position.y,-7.98f));
			}
			else
				ln.SetPosition(i-1,new Vector3(Arrow.transform.position.x,Arrow.transform.position.y,-8.05f));
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	/// <summary>
	/// Only t and its direct children get the layer.
	/// </summary>
	void ChangeLayer(Transform t)
	{
		t.gameObject.layer = 17;	
		foreach(Transform g in t)
		{				
			g.gameObject.layer = 17;
		}
	}
}
