/*
 * Lights and burns a fuse for a blast box. Start rescales the shared NormalModeScript.points for
 * the camera size, turns them into a Bezier path and draws it with the LineRenderer. The first
 * strong enough collision presses the switch, rebuilds the path into a second list and starts a
 * spark. UpdateLineData moves the spark from point to point through iTween oncomplete callbacks
 * while Update keeps the line's first vertex on the spark. After totalPoints steps, CreateBlast
 * spawns an explosion at the dynamite and tears the fuse down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlastBoxScript : MonoBehaviour
{
    LineRenderer lineRenderer;
    public Transform BlastBoxDetonator;
    Transform spark;
    bool isSwitchOn, isUpdateLineDraw;
    List<Vector3> drawingPoints;
    List<Vector3> lineDrawingPoints;
    /// <summary>
    /// Index of the next target point in lineDrawingPoints. It rises by one per spark move.
    /// </summary>
    int itweenAnimationCounter;
    /// <summary>
    /// The number of fuse points drawn at start, which is also the number of spark moves made
    /// before the blast.
    /// </summary>
    int totalPoints;
    IEnumerator Start()
    {
        spark = transform.FindChild("Spark");
        spark.gameObject.SetActive(false);
        lineRenderer = GetComponent<LineRenderer>();

        // Each point's x and y are multiplied by factor. Camera sizes 7 and 8 also raise y by 1.5
        // and 2, and other sizes add no offset.
        float factor = Constants.CameraCurrentSize / 5;
        float cameraYPos = 0;

        if (Constants.CameraCurrentSize == 7)
        {
            cameraYPos = 1.5f;
        }
        else if (Constants.CameraCurrentSize == 8)
        {
            cameraYPos = 2;
        }
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < NormalModeScript.points.Count; i++)
        {
            NormalModeScript.points[i] = new Vector3(NormalModeScript.points[i].x * factor, NormalModeScript.points[i].y * factor + cameraYPos, NormalModeScript.points[i].z);
        }

        BezierPath bezierPath = new BezierPath();
        bezierPath.Interpolate(NormalModeScript.points, 0.25f);
        drawingPoints = bezierPath.GetDrawingPoints2();
        SetLinePoints(drawingPoints);
        totalPoints = drawingPoints.Count;
    }

    void Update()
    {
        if (isUpdateLineDraw)
        {
            if (drawingPoints.Count != 0)
            {
                // Pins the line's first vertex to the spark, so the drawn fuse ends at the spark
                // as it burns.
                drawingPoints[0] = spark.position;
            }
            SetLinePoints(drawingPoints);
        }
    }

    void SetLinePoints(List<Vector3> drawingPoints)
    {
        lineRenderer.SetVertexCount(drawingPoints.Count);
        lineRenderer.SetWidth(0.2f, 0.2f);

        // Texture tiling is half the vertex count, using integer division. For example, 7 vertices
        // tile 3 times.
        lineRenderer.material.mainTextureScale = new Vector2((float)(drawingPoints.Count / 2), 1f);
        for (int a = 0; a < drawingPoints.Count; a++)
        {
            lineRenderer.SetPosition(a, drawingPoints[a]);
        }
    }

    void UpdateLineData()
    {
        if (itweenAnimationCounter < totalPoints)
        {
            // Each move calls this method again on completion, chaining one tween per point. This
            // requires lineDrawingPoints to hold at least totalPoints entries.
            iTween.MoveTo(spark.gameObject, iTween.Hash("x", lineDrawingPoints[itweenAnimationCounter].x, "y", lineDrawingPoints[itweenAnimationCounter].y, "speed", 15f,
                "easetype", "linear", "oncomplete", "UpdateLineData", "oncompletetarget", gameObject));

            itweenAnimationCounter++;
            // Drops the oldest vertex of the drawn fuse. The index into lineDrawingPoints is
            // unaffected because that is a separate list.
            drawingPoints.RemoveAt(0);
        }
        else
        {
            CreateBlast();
        }
    }

    void CreateBlast()
    {
        isUpdateLineDraw = false;
        Destroy(spark.gameObject);
        // Looks up the dynamite by object name anywhere in the scene, not under this box.
        GameObject TNTDynamite = GameObject.Find("BlastBoxDynamite");
        // The pooled explosion is removed after 3. Its Sphere child is the trigger that
        // BatScript.OnTriggerEnter treats as a blast.
        Transform explosion = InstantiatePoolObject.SpawnPoolObject("BlastBoxExplosion");
        explosion.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(3, null);
        explosion.FindChild("Sphere").GetComponent<SphereCollider>().radius = 3;
        explosion.position = TNTDynamite.transform.position;
        Destroy(TNTDynamite.gameObject);
        Destroy(GetComponent<LineRenderer>());

        // isUpdateLineDraw is already false, so Update no longer reads the destroyed spark.
        spark = null;
    }

    IEnumerator SetSparkLinePoints(List<Vector3> tempDrawingPoints)
    {
        isUpdateLineDraw = true;
        lineRenderer.SetVertexCount(drawingPoints.Count);
        spark.gameObject.SetActive(true);
        if (Constants.SOUND_STATUS == 0)
        {
            spark.audio.Play();
        }
        // Sets the spark's z to -1.01 and keeps its x and y.
        spark.localPosition = new Vector3(spark.localPosition.x, spark.localPosition.y, -1.01f);
        // Yields before the first move starts.
        yield return new WaitForSeconds(0);

        lineDrawingPoints = tempDrawingPoints;
        UpdateLineData();
    }

    IEnumerator OnCollisionEnter(Collision c)
    {
        // The thresholds are 0.5 on X and 1 on Y, and isSwitchOn allows only one trigger per box.
        if (Mathf.Abs(c.relativeVelocity.x) > 0.5f || Mathf.Abs(c.relativeVelocity.y) > 1)
        {
            if (!isSwitchOn)
            {
                isSwitchOn = true;

                if (c.gameObject.name.Contains("Arrow"))
                {
                    // Arrow hits score 777 and other hits score 767, shown at the first contact
                    // point.
                    ReadFullLevel.UpdateScore(777, true, c.contacts[0].point);
                }
                else
                {
                    ReadFullLevel.UpdateScore(767, true, c.contacts[0].point);
                }

                BezierPath bezierPath = new BezierPath();
                bezierPath.Interpolate(NormalModeScript.points, 0.25f);
                List<Vector3> drawingPoints = bezierPath.GetDrawingPoints2();
                StartCoroutine(SetSparkLinePoints(drawingPoints));

                GameObject TNTSwitch = transform.FindChild("BlastBoxSwitch").gameObject;
                iTween.MoveTo(TNTSwitch, iTween.Hash("y", TNTSwitch.transform.localPosition.y - 0.2f, "time", 0.2f, "easetype", "easeInQuad", "islocal", true));
                yield return new WaitForSeconds(0.2f);
                // By now the 0.2-second downward tween has run its course, so moving up 0.2 from
                // the lowered position returns the switch to its start.
                iTween.MoveTo(TNTSwitch, iTween.Hash("y", TNTSwitch.transform.localPosition.y + 0.2f, "time", 0.2f, "easetype", "easeOutQuad", "islocal", true));
                yield return new WaitForSeconds(0.2f);
                iTween.Stop(TNTSwitch);
            }
        }
    }
}
