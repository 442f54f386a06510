//  SoundManager.cs

using UnityEngine;

/// <summary>
/// Plays audio by spawning one GameObject with an AudioSource per sound under three group nodes for
/// music, effects and background, so playing state is queried and stopped through the children of
/// those nodes.
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Group nodes may be wired in the inspector; Awake creates any that are missing as children of
    /// this object.
    /// </summary>
    [SerializeField]
    private GameObject              m_musicNode;
    [SerializeField]
    private GameObject              m_effectNode;
    [SerializeField]
    private GameObject              m_backgroundNode;

    /// <summary>
    /// The single instance made by ActivateManager; null until then and again after
    /// ActivateManager(false).
    /// </summary>
    private static SoundManager     s_manager = null;

    //----------------------------------------------------------------

    private void Awake()
    {
        // For a manager made by ActivateManager, Awake runs inside AddComponent, so the group
        // nodes exist before GetManager returns.
        if (m_musicNode == null) {
            GameObject node = new GameObject("Music");
            node.transform.parent = transform;
            m_musicNode = node;
        }

        if (m_effectNode == null) {
            GameObject node = new GameObject("Effects");
            node.transform.parent = transform;
            m_effectNode = node;
        }

        if (m_backgroundNode == null) {
            GameObject node = new GameObject("Background");
            node.transform.parent = transform;
            m_backgroundNode = node;
        }
    }

    //----------------------------------------------------------------

    public bool IsMusicPlaying(string audioName)
    {
        if (audioName == null || audioName.Length < 1) {
            return false;
        }

        // Falls back to the manager's own transform when the group node is missing; the name
        // matches only nodes renamed by PlayMusicFromResources, since PlayMusic itself names every
        // node Music.
        Transform anchor = transform;
        if (m_musicNode != null) {
            anchor = m_musicNode.transform;
        }
        return ObjectHelper.HasChild(anchor, audioName);
    }

    public bool IsEffectPlaying(string audioName)
    {
        if (audioName == null || audioName.Length < 1) {
            return false;
        }

        // Effect nodes are destroyed after their clip length, so this turns false once a one-shot
        // has finished; PlayEffect alone names its nodes Effect.
        Transform anchor = transform;
        if (m_effectNode != null) {
            anchor = m_effectNode.transform;
        }
        return ObjectHelper.HasChild(anchor, audioName);
    }

    public bool IsBackgroundPlaying()
    {
        // Any child counts, whatever its name, which is what PlayBackground uses to refuse a
        // second track.
        if (m_backgroundNode != null &&
            0 < m_backgroundNode.transform.childCount) {
            return true;
        }

        return false;
    }

    public bool IsBackgroundPlaying(string audioName)
    {
        if (audioName == null || audioName.Length < 1) {
            return false;
        }

        Transform anchor = transform;
        if (m_backgroundNode != null) {
            anchor = m_backgroundNode.transform;
        }
        return ObjectHelper.HasChild(anchor, audioName);
    }

    /// <summary>
    /// Each call adds another looping source; nothing stops earlier music, so repeated calls layer
    /// tracks until StopAllMusic.
    /// </summary>
    public GameObject PlayMusic(AudioClip audioClip)
    {
        if (!OptionData.musicEnabled) {
            return null;
        }

        if (audioClip == null || audioClip.length <= 0f) {
            return null;
        }

        GameObject node = new GameObject("Music");
        if (m_musicNode != null) {
            node.transform.parent = m_musicNode.transform;
        } else {
            node.transform.parent = this.transform;
        }

        AudioSource source = node.AddComponent<AudioSource>();
        source.clip = audioClip;
        source.loop = true;
        source.Play();

        return node;
    }

    public GameObject PlayEffect(AudioClip audioClip)
    {
        if (!OptionData.effectEnabled) {
            return null;
        }

        // A zero-length clip is refused; for effects its length is also the Destroy delay below.
        if (audioClip == null || audioClip.length <= 0f) {
            return null;
        }

        GameObject node = new GameObject("Effect");
        if (m_effectNode != null) {
            node.transform.parent = m_effectNode.transform;
        } else {
            node.transform.parent = this.transform;
        }

        AudioSource source = node.AddComponent<AudioSource>();
        source.clip = audioClip;
        source.loop = false;
        source.Play();

        // The node removes itself once the clip ends, e.g. a 1.5 second clip is destroyed 1.5
        // seconds after this call, so effects need no explicit stop.
        Destroy(node, audioClip.length);
        return node;
    }

    public GameObject PlayBackground(AudioClip audioClip, bool changeMusic = false)
    {
        if (!OptionData.musicEnabled) {
            return null;
        }

        if (audioClip == null || audioClip.length <= 0f) {
            return null;
        }

        // Without changeMusic a running background track wins and null is returned; with it, the
        // current tracks are torn down before the new one is added.
        if (changeMusic == false) {
            //  チェンジでない。
            if (IsBackgroundPlaying()) {
                return null;
            }
        } else {
            //  チェンジ。
            StopBackgroundMusic();
        }

        // Background nodes are named Music like music nodes; only PlayBackgroundFromResources
        // gives them the audio name that IsBackgroundPlaying(string) looks for.
        GameObject node = new GameObject("Music");
        if (m_backgroundNode != null) {
            node.transform.parent = m_backgroundNode.transform;
        } else {
            node.transform.parent = this.transform;
        }

        AudioSource source = node.AddComponent<AudioSource>();
        source.clip = audioClip;
        source.loop = true;
        source.Play();

        return node;
    }

    public GameObject PlayMusicFromResources(string audioName)
    {
        if (!OptionData.musicEnabled) {
            return null;
        }

        if (audioName == null || audioName.Length < 1) {
            return null;
        }

        // Resources.Load takes a path relative to a Resources folder without extension; a missing
        // clip returns null here.
        AudioClip audioClip = Resources.Load<AudioClip>(audioName);
        if (audioClip == null) {
            return null;
        }

        GameObject node = PlayMusic(audioClip);
        if (node == null) {
            return null;
        }

        // Renaming to the load path is what lets IsMusicPlaying find this track by the same
        // string.
        node.name = audioName;
        return node;
    }

    public GameObject PlayEffectFromResources(string audioName)
    {
        if (!OptionData.effectEnabled) {
            return null;
        }

        if (audioName == null || audioName.Length < 1) {
            return null;
        }

        AudioClip audioClip = Resources.Load<AudioClip>(audioName);
        if (audioClip == null) {
            return null;
        }

        GameObject node = PlayEffect(audioClip);
        if (node == null) {
            return null;
        }

        node.name = audioName;
        return node;
    }

    public GameObject PlayBackgroundFromResources(string audioName, bool changeMusic = false)
    {
        if (!OptionData.musicEnabled) {
            return null;
        }

        if (audioName == null || audioName.Length < 1) {
            return null;
        }

        AudioClip audioClip = Resources.Load<AudioClip>(audioName);
        if (audioClip == null) {
            return null;
        }

        // Null also comes back when a background track is already playing and changeMusic is
        // false.
        GameObject node = PlayBackground(audioClip, changeMusic);
        if (node == null) {
            return null;
        }

        node.name = audioName;
        return node;
    }

    /// <summary>
    /// Only music nodes are stopped; background tracks have their own StopBackgroundMusic.
    /// </summary>
    public void StopAllMusic()
    {
        if (m_musicNode != null) {
            ObjectHelper.DestroyChildren(m_musicNode);
        }
    }

    public void StopAllEffects()
    {
        if (m_effectNode != null) {
            ObjectHelper.DestroyChildren(m_effectNode);
        }
    }

    public void StopBackgroundMusic()
    {
        if (m_backgroundNode != null) {
            ObjectHelper.DestroyChildren(m_backgroundNode);
        }
    }

    //----------------------------------------------------------------

    public static SoundManager GetManager(bool activate = true)
    {
        // With activate false this returns null until ActivateManager has run.
        if (s_manager == null) {
            if (activate) {
                ActivateManager();
            }
        }
        return s_manager;
    }

    /// <summary>
    /// One manager is kept across scene loads; enabling twice is a no-op and disabling destroys the
    /// object along with all playing sources under it.
    /// </summary>
    public static void ActivateManager(bool enabled = true)
    {
        if (enabled) {
            if (s_manager != null) {
                return;
            }

            GameObject node = new GameObject("SoundManager");
            s_manager = node.AddComponent<SoundManager>();
            DontDestroyOnLoad(node);
        } else {
            if (s_manager == null) {
                return;
            }

            Destroy(s_manager.gameObject);
            s_manager = null;
        }
    }
}
