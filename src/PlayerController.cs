/*
 * Turns touch input into hero movement. Each frame while the game runs, Update first marks an
 * earlier press as released, then presses again for every active touch on the right or left half
 * of the screen. UpdateGame, called from outside, moves the hero in the held direction while
 * pressed, or stops it once after a release and returns to None.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public enum InputState
    {
        None,
        Pressed,
        Relesed
    }

    private InputState m_state;
    private bool m_direction;

    [SerializeField] private GameManager m_gameManager;
    [SerializeField] private WorldManager m_worldManager;
    [SerializeField] private HeroManager m_heroManager;
    [SerializeField] private ObjectManager m_objectManager;

    public InputState state
    {
        get
        {
            return m_state;
        }
    }

    private void Update()
    {
        if (m_gameManager == null)
        {
            return;
        }

        // While the game is not Running the input state is left as it was, so a press held from
        // before stays Pressed.
        if (m_gameManager.gameState != ZombieProject.GameState.Running)
        {
            return;
        }

        // Releasing first means a press lasts only while some touch is still down this frame. A
        // held finger goes from Pressed to Relesed and back every frame.
        ReleaseState();

        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);

            if (touch.phase == TouchPhase.Began ||
                touch.phase == TouchPhase.Moved ||
                touch.phase == TouchPhase.Stationary)
            {
                TouchScreen(touch.position);
            }
        }
    }

    public void UpdateGame()
    {
        if (m_state == InputState.Pressed)
        {
            MoveHero(m_direction);
        }
        else if (m_state == InputState.Relesed)
        {
            m_state = InputState.None;

            StopHero();
        }
    }

    private void PressState(bool direction)
    {
        m_state = InputState.Pressed;
        // The direction is OR-ed, so with touches on both halves the right side (true) wins;
        // ReleaseState resets it each frame.
        m_direction |= direction;
    }

    private void ReleaseState()
    {
        if (m_state == InputState.Pressed)
        {
            m_state = InputState.Relesed;
            m_direction = false;
        }
    }

    private void StopHero()
    {
        if (m_heroManager == null)
        {
            return;
        }

        HeroActor heroActor = m_heroManager.heroActor;

        if (heroActor == null)
        {
            return;
        }

        heroActor.StopBody();
    }

    private void MoveHero(bool direction)
    {
        if (m_heroManager == null)
        {
            return;
        }

        HeroActor heroActor = m_heroManager.heroActor;

        if (heroActor == null)
        {
            return;
        }

        heroActor.MoveBody(direction);
    }

    private void TouchScreen(Vector3 point)
    {
        // A touch exactly at the middle counts as right. On a screen 1080 wide, x of 540 or more
        // is right.
        if (Screen.width / 2f <= point.x)
        {
            PressState(true);
        }
        else
        {
            PressState(false);
        }
    }
}
