//  CanvasManager.cs

using UnityEngine;

/// <summary>
/// Missing panel or RectTransform yields Vector3.zero, which a caller cannot tell apart from a real
/// result at the panel's origin.
/// </summary>
public class CanvasManager : MonoBehaviour
{
    public static Vector3 GetPanelPointFromScreen(GameObject panel, Vector3 point)
    {
        if (panel == null) {
            return Vector3.zero;
        }

        RectTransform rect = panel.GetComponent<RectTransform>();
        if (rect == null) {
            return Vector3.zero;
        }

        return rect.InverseTransformPoint(point);
    }

    public static Vector3 GetPanelPointFromWorld(GameObject panel, Vector3 position)
    {
        return GetPanelPointFromWorld(Camera.main, panel, position);
    }

    /// <summary>
    /// Without a camera the zero point is still passed on, giving the panel-local position of the
    /// world origin.
    /// </summary>
    public static Vector3 GetPanelPointFromWorld(Camera camera, GameObject panel, Vector3 position)
    {
        Vector3 point = Vector3.zero;
        if (camera != null) {
            point = camera.WorldToScreenPoint(position);
        }

        return GetPanelPointFromScreen(panel, point);
    }
}
