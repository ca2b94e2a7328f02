// Stand-in for the BezierPath utility class: a smooth cubic Bezier path through given points, sampled for drawing.
using System.Collections.Generic;
using UnityEngine;

public class BezierPath
{
	const int SamplesPerSegment = 10;

	// The points passed through and, between each two, the two control points: p0, c, c, p1, c, c, p2 ...
	List<Vector3> controlPoints = new List<Vector3>();

	public BezierPath()
	{
	}

	// Each point's tangent runs parallel to the line joining its neighbours, its length that line times scale.
	public void Interpolate(List<Vector3> segmentPoints, float scale)
	{
		controlPoints = new List<Vector3>();
		int count = segmentPoints.Count;
		for (int i = 0; i < count; i++)
		{
			Vector3 point = segmentPoints[i];
			Vector3 before = segmentPoints[i > 0 ? i - 1 : i];
			Vector3 after = segmentPoints[i < count - 1 ? i + 1 : i];
			Vector3 tangent = (after - before) * scale;
			if (i > 0)
				controlPoints.Add(point - tangent);
			controlPoints.Add(point);
			if (i < count - 1)
				controlPoints.Add(point + tangent);
		}
	}

	// SamplesPerSegment points along each curve segment, then the last point.
	public List<Vector3> GetDrawingPoints2()
	{
		List<Vector3> points = new List<Vector3>();
		int segments = (controlPoints.Count - 1) / 3;
		for (int s = 0; s < segments; s++)
			for (int k = 0; k < SamplesPerSegment; k++)
				points.Add(CurvePoint(s, k / (float)SamplesPerSegment));
		if (controlPoints.Count > 0)
			points.Add(controlPoints[controlPoints.Count - 1]);
		return points;
	}

	Vector3 CurvePoint(int segment, float t)
	{
		Vector3 a = controlPoints[segment * 3];
		Vector3 b = controlPoints[segment * 3 + 1];
		Vector3 c = controlPoints[segment * 3 + 2];
		Vector3 d = controlPoints[segment * 3 + 3];
		float u = 1f - t;
		return a * (u * u * u) + b * (3f * u * u * t) + c * (3f * u * t * t) + d * (t * t * t);
	}
}
