// Stand-in for Unity's Camera, Canvas, SpriteRenderer, UI Image/Text and RectTransformUtility (the engine is not on this machine): nothing is drawn.

namespace UnityEngine
{
    // One world unit per screen pixel; the viewport is the screen scaled to 0..1.
    public class Camera : MonoBehaviour
    {
        public Vector3 WorldToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        public Vector3 ViewportToWorldPoint(Vector3 p) => new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 origin = rect.position;
            localPoint = new Vector2(screenPoint.x - origin.x, screenPoint.y - origin.y);
            return true;
        }
    }

    public class Canvas : MonoBehaviour
    {
        public Camera worldCamera;
    }

    public class SpriteRenderer : MonoBehaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public bool preserveAspect;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}
