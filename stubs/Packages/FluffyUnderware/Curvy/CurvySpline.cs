// Stand-in for the spline package's CurvySpline: straight lines between its control points (children carrying CurvySplineSegment).
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySpline : MonoBehaviour
    {
        public List<CurvySplineSegment> ControlPoints
        {
            get
            {
                var points = new List<CurvySplineSegment>();
                foreach (Transform child in transform)
                {
                    CurvySplineSegment point = child.GetComponent<CurvySplineSegment>();
                    if (point)
                        points.Add(point);
                }
                return points;
            }
        }

        public Vector3 Interpolate(float t)
        {
            List<CurvySplineSegment> points = ControlPoints;
            if (points.Count == 0)
                return transform.position;
            if (points.Count == 1)
                return points[0].transform.position;
            int i = Segment(t, points.Count, out float f);
            return Vector3.Lerp(points[i].transform.position, points[i + 1].transform.position, f);
        }

        public Vector3 GetTangent(float t)
        {
            List<CurvySplineSegment> points = ControlPoints;
            if (points.Count < 2)
                return Vector3.zero;
            int i = Segment(t, points.Count, out float f);
            return (points[i + 1].transform.position - points[i].transform.position).normalized;
        }

        private static int Segment(float t, int count, out float f)
        {
            float position = Mathf.Clamp01(t) * (count - 1);
            int i = Mathf.Min((int)position, count - 2);
            f = position - i;
            return i;
        }
    }
}
