// Stand-in for the vehicle controller package's RCC_Settings (the settings the scripts read).
public class RCC_Settings
{
    public enum Units { KMH, MPH }
    public enum UIType { UI, None }

    private static RCC_Settings _instance;

    public static RCC_Settings Instance
    {
        get
        {
            if (_instance == null)
                _instance = new RCC_Settings();
            return _instance;
        }
    }

    public static RCC_Settings instance
    {
        get { return Instance; }
    }

    public Units units = Units.KMH;
    public UIType uiType = UIType.UI;
    public float fixedTimeStep = 0.02f;
}
