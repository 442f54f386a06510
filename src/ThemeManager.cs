/*
 * Keeps optional visual themes in static flags that outlive any one instance. Start shows the
 * heart or flower decoration for flags already enabled. When the color theme is on,
 * UpdateThemeForColor fades the camera background from white to a random pale color. FinishTheme
 * clears the flags but leaves the objects and the camera as they are.
 */
using System.Collections;
using UnityEngine;

public class ThemeManager : MonoBehaviour
{
    [SerializeField] private Camera m_camera;

    private Color m_colorColor = Color.clear;
    private float m_colorTime;

    [SerializeField] private GameObject m_heartTheme;
    [SerializeField] private GameObject m_flowerTheme;

    /// <summary>
    /// Static, so a theme enabled before this component exists, for example by EnableRandomTheme,
    /// is applied at its Start.
    /// </summary>
    private static bool s_colorTheme = false;
    private static bool s_heartTheme = false;
    private static bool s_flowerTheme = false;

    private void Start()
    {
        StartTheme();
    }

    /// <summary>
    /// Only activates; a decoration already shown stays on even after FinishTheme.
    /// </summary>
    private void StartTheme()
    {
        if (s_heartTheme && m_heartTheme != null)
        {
            m_heartTheme.SetActive(true);
        }

        if (s_flowerTheme && m_flowerTheme != null)
        {
            m_flowerTheme.SetActive(true);
        }
    }

    public void FinishTheme()
    {
        s_colorTheme = false;
        s_heartTheme = false;
        s_flowerTheme = false;
    }

    public void UpdateThemeForColor()
    {
        if (!s_colorTheme)
        {
            return;
        }

        // Ignored while an earlier fade is running; m_colorTime goes back to 0 when it ends.
        if (0f < m_colorTime)
        {
            return;
        }

        // Each channel is 200 to 254 because the int Random.Range excludes 255, which keeps the
        // color pale.
        m_colorColor = new Color32(
            (byte)Random.Range(200, 255),
            (byte)Random.Range(200, 255),
            (byte)Random.Range(200, 255),
            255);

        // Stopping by name only matches a coroutine started by name, so keep both calls in the
        // string form.
        StopCoroutine("OnUpdateThemeForColor");
        StartCoroutine("OnUpdateThemeForColor");
    }

    private IEnumerator OnUpdateThemeForColor()
    {
        do
        {
            yield return null;

            // At 5.5 per second the fade takes about 0.18 s, roughly 11 frames at 60 fps. The
            // background then keeps the final color until the next fade restarts from white.
            m_colorTime = m_colorTime + (5.5f * Time.deltaTime);
            m_colorTime = Mathf.Min(m_colorTime, 1f);

            Color color = Color.Lerp(Color.white, m_colorColor, m_colorTime);

            if (m_camera != null)
            {
                m_camera.backgroundColor = color;
            }
        }
        while (m_colorTime < 1f);

        m_colorTime = 0f;
    }

    public static bool IsColorTheme()
    {
        return s_colorTheme;
    }

    public static bool IsHeartTheme()
    {
        return s_heartTheme;
    }

    public static bool IsFlowerTheme()
    {
        return s_flowerTheme;
    }

    public static void EnableColorTheme()
    {
        s_colorTheme = true;
    }

    public static void EnableHeartTheme()
    {
        s_heartTheme = true;
    }

    public static void EnableFlowerTheme()
    {
        s_flowerTheme = true;
    }

    public static void EnableRandomTheme()
    {
        // Values 100 to 149 pick color, 50 to 99 heart and 0 to 49 flower, a third each. Earlier
        // flags are not cleared, so repeated calls can enable several themes.
        int value = Random.Range(0, 150);

        if (100 <= value)
        {
            EnableColorTheme();
            return;
        }

        if (50 <= value)
        {
            EnableHeartTheme();
            return;
        }

        EnableFlowerTheme();
    }
}
