// Stand-in for the spline package's OrientationAxisEnum.
namespace FluffyUnderware.Curvy
{
    public enum OrientationAxisEnum
    {
        Up,
        Down,
        Forward,
        Backward,
        Left,
        Right
    }
}
