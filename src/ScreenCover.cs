//  ScreenCover.cs

using UnityEngine;
using UnityEngine.UI;
using BasicSystem;

/// <summary>
/// Full-screen cover kept across scenes: Opening while it fades in, Running while the screen is
/// covered, Closing while it fades out, Closed when clear.
/// </summary>
public class ScreenCover : MonoBehaviour
{
    private const float         FADE_TIME = 0.25f;

    [SerializeField]
    private Image               m_coverImage;

    private LayerState          m_layerState;
    private float               m_fadeTime = 0f;
    private System.Action       m_callback = null;

    //----------------------------------------------------------------

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // Starts clear, matching the Closed state.
        SetAlpha(0f);
    }

    private void Update()
    {
        if (m_layerState == LayerState.Opening) {
            m_fadeTime += Time.deltaTime;
            SetAlpha(Mathf.Clamp01(m_fadeTime / FADE_TIME));
            if (m_fadeTime < FADE_TIME) {
                return;
            }

            m_layerState = LayerState.Running;
            OnFaded();
        }
        else
        if (m_layerState == LayerState.Closing) {
            m_fadeTime += Time.deltaTime;
            SetAlpha(1f - Mathf.Clamp01(m_fadeTime / FADE_TIME));
            if (m_fadeTime < FADE_TIME) {
                return;
            }

            m_layerState = LayerState.Closed;
            OnFaded();
        }
    }

    //----------------------------------------------------------------

    public void ShowCover(System.Action callback)
    {
        m_layerState = LayerState.Opening;
        m_fadeTime = 0f;
        m_callback = callback;
        SetAlpha(0f);
    }

    public void HideCover(System.Action callback)
    {
        m_layerState = LayerState.Closing;
        m_fadeTime = 0f;
        m_callback = callback;
        SetAlpha(1f);
    }

    /// <summary>
    /// The callback is cleared before it runs, since the scenes' callbacks call HideCover, which
    /// sets a new one.
    /// </summary>
    private void OnFaded()
    {
        System.Action callback = m_callback;
        m_callback = null;

        if (callback != null) {
            callback();
        }
    }

    private void SetAlpha(float alpha)
    {
        if (m_coverImage == null) {
            return;
        }

        Color color = m_coverImage.color;
        color.a = alpha;
        m_coverImage.color = color;
    }

    //----------------------------------------------------------------

    public static ScreenCover FindCover()
    {
        return FindObjectOfType<ScreenCover>();
    }
}
