//  ImageText.cs

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows its text as one Image per character, laid out left to right, each sprite found by that
/// character in the sprite package.
/// </summary>
public class ImageText : MonoBehaviour
{
    [SerializeField]
    private SpritePackage       m_spritePackage;
    [SerializeField]
    private string              m_text = "";
    [SerializeField]
    private float               m_charWidth = 20f;

    public string   text {
        get { return m_text; }
        set {
            m_text = value;
            BuildText();
        }
    }

    //----------------------------------------------------------------

    private void BuildText()
    {
        // The old characters leave at once, so only the new text's children remain.
        ObjectHelper.DestroyChildren(gameObject);

        if (m_text == null) {
            return;
        }

        for (int i = 0; i < m_text.Length; i++) {
            string character = m_text.Substring(i, 1);

            GameObject node = new GameObject(character);
            node.transform.parent = transform;
            node.transform.localPosition = new Vector3(i * m_charWidth, 0f, 0f);

            Image image = node.AddComponent<Image>();
            if (m_spritePackage != null) {
                image.sprite = m_spritePackage.FindAsset(character);
            }
        }
    }
}
