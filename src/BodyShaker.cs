//  BodyShaker.cs

using UnityEngine;

/// <summary>
/// Shakes its transform around where it stood when the shake started, then puts it back there.
/// </summary>
public class BodyShaker : MonoBehaviour
{
    [SerializeField]
    private float               m_shakeAmount = 0.2f;

    private float               m_shakeTime = 0f;
    private Vector3             m_shakeOrigin;

    //----------------------------------------------------------------

    public void StartShake(float time)
    {
        // A shake already under way keeps its origin, so it still ends where the first one began.
        if (m_shakeTime <= 0f) {
            m_shakeOrigin = transform.localPosition;
        }
        m_shakeTime = time;
    }

    private void Update()
    {
        if (m_shakeTime <= 0f) {
            return;
        }

        m_shakeTime -= Time.deltaTime;
        if (m_shakeTime <= 0f) {
            m_shakeTime = 0f;
            transform.localPosition = m_shakeOrigin;
            return;
        }

        Vector3 offset = new Vector3(
            Random.Range(-m_shakeAmount, m_shakeAmount),
            Random.Range(-m_shakeAmount, m_shakeAmount),
            0f);
        transform.localPosition = m_shakeOrigin + offset;
    }
}
