// Stand-in for the sky package's TOD_MinAttribute (an inspector minimum).
using System;

[AttributeUsage(AttributeTargets.Field)]
public class TOD_MinAttribute : Attribute
{
    public float min;

    public TOD_MinAttribute(float min)
    {
        this.min = min;
    }
}
