// Stand-in for the Android device's Java class android.util.DisplayMetrics.
namespace android.util
{
    public class DisplayMetrics
    {
        public float density;
    }
}
