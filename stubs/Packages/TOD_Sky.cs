// Stand-in for the sky package's TOD_Sky, with its cycle (date and hour) and atmosphere parameters; nothing is rendered.
using System;
using UnityEngine;

public class TOD_Sky : MonoBehaviour
{
    public TOD_CycleParameters Cycle = new TOD_CycleParameters();
    public TOD_AtmosphereParameters Atmosphere = new TOD_AtmosphereParameters();
}

[Serializable]
public class TOD_CycleParameters
{
    private DateTime date = new DateTime(2000, 1, 1);
    private float hour = 12f;

    public float Hour
    {
        get { return hour; }
        set
        {
            int days = (int)Math.Floor(value / 24f);
            date = date.AddDays(days);
            hour = value - days * 24f;
        }
    }

    public long Ticks
    {
        get { return date.AddHours(hour).Ticks; }
        set
        {
            DateTime time = new DateTime(value);
            date = time.Date;
            hour = (float)time.TimeOfDay.TotalHours;
        }
    }
}

[Serializable]
public class TOD_AtmosphereParameters
{
    public float Brightness = 1.5f;
}
