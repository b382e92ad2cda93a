// Stand-in for the spline package's CurvySplineSegment (a control point of its parent CurvySpline).
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySplineSegment : MonoBehaviour
    {
        public void BakeOrientation(bool setDirty)
        {
            CurvySpline spline = transform.parent ? transform.parent.GetComponent<CurvySpline>() : null;
            if (!spline)
                return;
            List<CurvySplineSegment> points = spline.ControlPoints;
            Vector3 tangent = spline.GetTangent(points.IndexOf(this) / (float)(points.Count - 1));
            if (tangent != Vector3.zero)
                transform.rotation = Quaternion.LookRotation(tangent, Vector3.up);
        }
    }
}
