// Stand-in for the sky package's TOD_StarsPositionType.
public enum TOD_StarsPositionType
{
    Static,
    Rotating
}
