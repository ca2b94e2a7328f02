/*
 * Loads scene 0 when a mouse press lands on an object named "Edit", casting a ray from the main
 * camera through the pointer and testing hits within 10 units.
 */
using UnityEngine;

public class EditLevel : MonoBehaviour {

    private Ray ray;
    private RaycastHit hit;

    void OnGUI()
    {

        if (Event.current.type == EventType.MouseDown)
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, 10))
            {
                if (hit.transform.name == "Edit")
                {
                    Application.LoadLevel(0);
                }
            }
        }

        if (Event.current.type == EventType.MouseUp)
        {
            if (Physics.Raycast(ray, out hit, 10))
            {

            }
        }
    }
}
