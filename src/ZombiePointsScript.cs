/*
 * Joins child marker cubes with line segments and lets the mouse drag the cubes, so the lines
 * follow them. Start caches Cube1 to Cube5, plus Cube6 and Cube7 for Ship or Angel objects, with
 * their LineRenderers. Update redraws the segments each frame, and OnGUI picks, moves and releases
 * a cube.
 */
using UnityEngine;

/// <summary>
/// Zombie points script.
/// </summary>
public class ZombiePointsScript : MonoBehaviour
{
	Ray ray;
	RaycastHit hit;
	Transform c1;
	Transform c2;
	Transform c3;
	Transform c4;
	Transform c5;
	Transform c6;
	Transform c7;
	LineRenderer l1;
	LineRenderer l2;
	LineRenderer l3;
	LineRenderer l4;
	LineRenderer l5;
	LineRenderer l6;
	LineRenderer l7;
	Transform hitObject;
	
	void Start ()
	{
		c1=transform.FindChild("Cube1");
		c2=transform.FindChild("Cube2");
		c3=transform.FindChild("Cube3");
		c4=transform.FindChild("Cube4");
		c5=transform.FindChild("Cube5");
		// Only names containing Ship or Angel get the two extra cubes; other objects leave c6, c7,
		// l6 and l7 null.
		if(transform.name.Contains("Ship") || transform.name.Contains("Angel"))
		{
			c6=transform.FindChild("Cube6");
			c7=transform.FindChild("Cube7");
		}
		l1=c1.GetComponent<LineRenderer>();
		l2=c2.GetComponent<LineRenderer>();
		l3=c3.GetComponent<LineRenderer>();
		l4=c4.GetComponent<LineRenderer>();
		l5=c5.GetComponent<LineRenderer>();
		if(transform.name.Contains("Ship") || transform.name.Contains("Angel"))
		{
			l6=c6.GetComponent<LineRenderer>();
			l7=c7.GetComponent<LineRenderer>();
		}
	}
	
	void Update ()
	{
		l1.SetPosition(0, c1.position);
		l1.SetPosition(1, c2.position);
		l2.SetPosition(0, c2.position);
		l2.SetPosition(1, c3.position);
		l3.SetPosition(0, c3.position);
		l3.SetPosition(1, c4.position);
		l4.SetPosition(0, c4.position);
		l4.SetPosition(1, c5.position);	
		// Ship and Angel shapes form an open chain from Cube1 to Cube7, with l7 drawn at zero
		// length on Cube7. Other shapes close into a loop by joining Cube5 back to Cube1.
		if(transform.name.Contains("Ship") || transform.name.Contains("Angel"))
		{
			l5.SetPosition(0, c5.position);
			l5.SetPosition(1, c6.position);	
			l6.SetPosition(0, c6.position);
			l6.SetPosition(1, c7.position);		
			l7.SetPosition(0, c7.position);
			l7.SetPosition(1, c7.position);						
		}
		else
		{
			l5.SetPosition(0, c5.position);
			l5.SetPosition(1, c1.position);
		}
	}
	
	void OnGUI()
	{
		if(Event.current.type == EventType.mouseDown)
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Clicks reach objects up to 100 units away, and only an object whose name contains
			// Cube is picked.
			if(Physics.Raycast(ray,out hit,100)){
				if(hit.transform.name.Contains("Cube"))
					hitObject=hit.transform;
			}
		}
		
		if(Event.current.type == EventType.mouseDrag && hitObject)
		{
			// The picked cube follows the pointer on a plane 5 units in front of the main camera.
			hitObject.position=Camera.main.ScreenToWorldPoint(new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 5f));
		}	
		
		if(Event.current.type == EventType.mouseUp && hitObject)
		{
			hitObject=null;
		}	
	}	
}
