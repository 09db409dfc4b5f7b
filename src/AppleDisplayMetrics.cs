/// <summary>
/// Records the screen's pixel width and height and sets both DPI values from the height: 960 gives
/// 326, 1024 gives 132, and any other height gives 163.
/// </summary>
public class AppleDisplayMetrics : DisplayMetrics {
    public AppleDisplayMetrics() {
        int width = UnityEngine.Screen.width;
        int height = UnityEngine.Screen.height;

        HeightPixels = height;
        WidthPixels = width;

        float dpi = 163;
        if (height == 480) {
            dpi = 163;
        }
        if (height == 960) {
            dpi = 326;
        }
        if (height == 1024) {
            dpi = 132;
        }

        XDPI = dpi;
        YDPI = dpi;
    }
}
