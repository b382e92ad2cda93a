// Stand-in for the spline package's SplineController: keeps its object on the spline at InitialPosition (0..1), facing along it.
using UnityEngine;

namespace FluffyUnderware.Curvy.Controllers
{
    public class SplineController : MonoBehaviour
    {
        public CurvySpline Spline;
        public OrientationAxisEnum OrientationAxis = OrientationAxisEnum.Forward;
        private float initialPosition;

        public float InitialPosition
        {
            get { return initialPosition; }
            set
            {
                initialPosition = Mathf.Clamp01(value);
                Place();
            }
        }

        private void Update()
        {
            Place();
        }

        private void Place()
        {
            if (!Spline)
                return;
            transform.position = Spline.Interpolate(initialPosition);
            Vector3 tangent = Spline.GetTangent(initialPosition);
            if (tangent != Vector3.zero)
                transform.rotation = Quaternion.LookRotation(tangent, Vector3.up) * AxisToForward();
        }

        private Quaternion AxisToForward()
        {
            switch (OrientationAxis)
            {
                case OrientationAxisEnum.Backward:
                    return Quaternion.Euler(0f, 180f, 0f);
                default:
                    return Quaternion.identity;
            }
        }
    }
}
