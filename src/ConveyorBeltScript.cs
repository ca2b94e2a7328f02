using System;
using UnityEngine;

public class ConveyorBeltScript : MonoBehaviour
{
    bool isScoreGiven;
    float speed = 1;
    void Start()
    {
        // A belt that is mirrored (x scale -1) or turned about 180 degrees on y is reset to unit
        // scale and y 180, and its speed becomes -1 so objects are carried toward negative x.
        if(transform.localScale.x == -1 || transform.eulerAngles.y >= 179)
        {
            transform.localScale = Vector3.one;
            transform.eulerAngles = new Vector3(0, 180, transform.eulerAngles.z);
            speed *= -1;
        }
    }

    private void OnCollisionEnter(Collision c)
    {
        if (!c.collider.name.Contains("Arrow"))
        {
            ReadFullLevel.UpdateScore(35, true, c.contacts[0].point);
        }
        else if (isScoreGiven == false)
        {
            // Arrow hits score once, then are ignored until the flag is cleared 0.2 seconds later.
            isScoreGiven = true;
            ReadFullLevel.UpdateScore(47, true, c.contacts[0].point);
            Invoke(nameof(ResetIsScoreGiven), 0.2f);
        }
    }
    void ResetIsScoreGiven()
    {
        isScoreGiven = false;
    }
    private void OnCollisionStay(Collision c)
    {
        if (c.gameObject.GetComponent<Rigidbody>() && !c.gameObject.tag.Contains("Arrow"))
        {
            // Shifts the object along world x by speed units per second.
            c.gameObject.transform.position += new Vector3(Time.deltaTime * speed, 0, 0);
        }
    }
}
