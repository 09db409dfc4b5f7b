/// <summary>
/// Base class for screen metrics. getInstance always creates an AndroidDisplayMetrics on its first
/// call, caches it and returns it afterwards; subclasses set the pixel, density and DPI properties.
/// </summary>
public abstract class DisplayMetrics
{
    private static DisplayMetrics instance = null;

    protected DisplayMetrics() {
    }

    public static DisplayMetrics getInstance() {
        if (instance == null) {
            instance = new AndroidDisplayMetrics();
        }
        return instance;
    }

    public int HeightPixels { get; protected set; }
    public int WidthPixels { get; protected set; }
    public float ScaledDensity { get; protected set; }
    public float XDPI { get; protected set; }
    public float YDPI { get; protected set; }
}
