/// <summary>
/// Sizes come from Screen; the densities from the device's android.util.DisplayMetrics defaults,
/// which hold the device's density. InputHandler falls back to 90 DPI when YDPI is 0.
/// </summary>
public class AndroidDisplayMetrics : DisplayMetrics {
    public AndroidDisplayMetrics() {
        HeightPixels = UnityEngine.Screen.height;
        WidthPixels = UnityEngine.Screen.width;

        UnityEngine.AndroidJavaObject metrics = new UnityEngine.AndroidJavaObject("android.util.DisplayMetrics");
        metrics.Call("setToDefaults");

        ScaledDensity = metrics.Get<float>("scaledDensity");
        XDPI = metrics.Get<float>("xdpi");
        YDPI = metrics.Get<float>("ydpi");
    }
}
