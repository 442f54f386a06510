/*
 * Tracks the hero's life and lifecycle, reusing GameState values. InitHero moves Init to Paused
 * with full life, RunHero moves to Running, and KillHero ends in Finished with zero life. Each
 * event checks that state, and usually that life is above zero, then forwards to HeroAction and
 * then HeroMotion, skipping either if missing. Damage or a bomb that empties life leads to
 * KillHero, which also asks the GameManager to finish the session. Action and motion changes are
 * relayed here so both components hear of each one, but only while Running.
 */
using UnityEngine;
using ZombieProject;

public class HeroActor : HeroBase
{
    public GameState state { get { return m_state; } }
    public int life { get { return m_life; } }
    public bool direction { get { return heroAction.direction; } }

    /// <summary>
    /// Upper bound for life. InitHero starts life at this value and TakeLife clamps to it.
    /// </summary>
    private const int LIFE_MAX = 100;

    private GameState m_state;
    private int m_life;

    public void InitHero()
    {
        if (m_state != GameState.Init) return;

        // After init the hero waits in Paused until RunHero. PauseHero and ResumeHero never set
        // this state.
        m_state = GameState.Paused;
        m_life = LIFE_MAX;

        if (heroAction != null)
            heroAction.OnInitHero();
        if (heroMotion != null)
            heroMotion.OnInitHero();
    }

    public void RunHero()
    {
        if (m_state != GameState.Paused) return;

        m_state = GameState.Running;

        if (heroAction != null)
            heroAction.OnRunHero();
        if (heroMotion != null)
            heroMotion.OnRunHero();
    }

    public void KillHero()
    {
        if (m_state != GameState.Running) return;

        SoundManager.GetManager(true).PlayEffectFromResources("Voices/HeroDeath");

        // The callbacks run while the state is still Running, so the Fall action that HeroAction
        // requests passes ChangeAction's check. Setting Finished first would drop that change.
        if (heroAction != null)
            heroAction.OnKillHero();
        if (heroMotion != null)
            heroMotion.OnKillHero();

        m_state = GameState.Finished;
        m_life = 0;

        // If GameManager started the finish, its FinishGame is already past Running and returns at
        // once. If the hero died first, this call starts the finish.
        GameBase gameBase = GameBase.GetService();

        if (gameBase != null)
        {
            GameManager gameManager = gameBase.gameManager;

            if (gameManager != null)
            {
                gameManager.FinishGame();
            }
        }
    }

    public void PauseHero()
    {
        // Only a hero that has not been initialised is skipped. The state is not changed, so
        // pausing does not stop UpdateHero by itself; UpdateHero relies on its gameState argument
        // for that.
        if (m_state == GameState.Init) return;

        if (heroAction != null)
            heroAction.OnPauseHero();
        if (heroMotion != null)
            heroMotion.OnPauseHero();
    }

    public void ResumeHero()
    {
        if (m_state == GameState.Init) return;

        if (heroAction != null)
            heroAction.OnResumeHero();
        if (heroMotion != null)
            heroMotion.OnResumeHero();
    }

    public void UpdateHero(float deltaTime, GameState gameState)
    {
        // Three gates: a positive step, a running session and a running hero. If any of them
        // fails, the update is skipped.
        if (deltaTime <= 0.0f) return;
        if (gameState != GameState.Running) return;
        if (m_state != GameState.Running) return;

        if (heroAction != null)
            heroAction.OnUpdateHero(deltaTime);
        if (heroMotion != null)
            heroMotion.OnUpdateHero(deltaTime);
    }

    public bool IsAlive()
    {
        if (m_state != GameState.Running) return false;
        if (0 < m_life) return true;
        return false;
    }

    /// <summary>
    /// Adds life and caps it. For example, 90 plus 25 gives 115, which is clamped to 100. A hero
    /// with no life left gains nothing.
    /// </summary>
    public void TakeLife(int life)
    {
        if (m_state != GameState.Running) return;
        if (m_life <= 0) return;

        m_life += life;

        if (LIFE_MAX < m_life)
            m_life = LIFE_MAX;

        if (heroAction != null)
            heroAction.OnTakeLife();
        if (heroMotion != null)
            heroMotion.OnTakeLife();
    }

    public void TakeDamage(int damage)
    {
        if (m_state != GameState.Running) return;
        if (m_life <= 0) return;

        // For example, life 70 with damage 30 leaves 40. Damage of 70 or more sets life to 0,
        // which leads to KillHero after the callbacks.
        if (damage < m_life)
        {
            m_life -= damage;
        }
        else
        {
            m_life = 0;
        }

        if (heroAction != null)
            heroAction.OnTakeDamage();
        if (heroMotion != null)
            heroMotion.OnTakeDamage();

        if (m_life <= 0)
        {
            KillHero();
        }
    }

    public void TakeBomb()
    {
        if (m_state != GameState.Running) return;

        // Life is emptied before the callbacks, and the old value is kept. KillHero then runs only
        // if the hero had life when the bomb hit. A bomb on a hero already at 0 still plays its
        // push and sound.
        int life = m_life;
        m_life = 0;

        if (heroAction != null)
            heroAction.OnTakeBomb();
        if (heroMotion != null)
            heroMotion.OnTakeBomb();

        SoundManager.GetManager(true).PlayEffectFromResources("Sounds/HeroExplosion");

        if (0 < life)
        {
            KillHero();
        }
    }

    public void TakeFood()
    {
        if (m_state != GameState.Running) return;
        if (m_life <= 0) return;

        if (heroAction != null)
            heroAction.OnTakeFood();
        if (heroMotion != null)
            heroMotion.OnTakeFood();

        SoundManager.GetManager(true).PlayEffectFromResources("Voices/HeroDigest");
    }

    public void StopBody()
    {
        if (m_state != GameState.Running) return;
        if (m_life <= 0) return;

        if (heroAction != null)
            heroAction.OnStopBody();
        if (heroMotion != null)
            heroMotion.OnStopBody();
    }

    public void MoveBody(bool direction)
    {
        if (m_state != GameState.Running) return;
        if (m_life <= 0) return;

        if (heroAction != null)
            heroAction.OnMoveBody(direction);
        if (heroMotion != null)
            heroMotion.OnMoveBody(direction);
    }

    public void SwitchMove()
    {
        if (m_state != GameState.Running) return;
        if (m_life <= 0) return;

        if (heroAction != null)
            heroAction.OnSwitchMove();
        if (heroMotion != null)
            heroMotion.OnSwitchMove();
    }

    /// <summary>
    /// Both relays ignore changes that change nothing and anything outside Running. Once KillHero
    /// sets Finished, the action and motion states stop changing.
    /// </summary>
    public void ChangeAction(HeroBase.ActionState oldState, HeroBase.ActionState newState)
    {
        if (oldState == newState) return;
        if (m_state != GameState.Running) return;

        if (heroAction != null)
            heroAction.OnChangeAction(oldState, newState);
        if (heroMotion != null)
            heroMotion.OnChangeAction(oldState, newState);
    }

    public void ChangeMotion(HeroBase.MotionState oldState, HeroBase.MotionState newState)
    {
        if (oldState == newState) return;
        if (m_state != GameState.Running) return;

        if (heroAction != null)
            heroAction.OnChangeMotion(oldState, newState);
        if (heroMotion != null)
            heroMotion.OnChangeMotion(oldState, newState);
    }
}
