// Stand-in for the Unity engine (UnityEngine.RectTransformUtility): maps a screen point through the
// camera (or straight to world space for an overlay canvas, camera null) into a rect's local space.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }
}
