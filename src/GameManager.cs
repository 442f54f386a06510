/*
 * Drives one game session through a lifecycle kept in m_gameState. Start builds the level, hero
 * and object managers while in Init, StartGame moves to Running, PauseGame and ResumeGame switch
 * to and from Paused, and FinishGame ends in Finished. Each transition first checks the current
 * state and ignores calls made in the wrong one, then notifies every manager reachable through
 * GameBase, skipping any that is null. While Running, the physics step drives gameplay through
 * UpdateGame and the end of each frame drives the clock and UI through UpdateStatus. At the
 * finish, the session's numbers are stored, reported as leaderboard scores and achievements, and
 * passed on to the scene.
 */
using UnityEngine;
using ZombieProject;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Shared hub holding the managers, controllers and UI pieces this class calls. It is fetched
    /// once in Awake and read on every tick and transition.
    /// </summary>
    private GameBase gameBase;
    private GameUser gameUser;
    private GameData gameData;
    /// <summary>
    /// Session state. Every public transition and both tick methods test it before doing anything.
    /// </summary>
    private GameState m_gameState;

    public GameState gameState { get { return m_gameState; } }

    /// <summary>
    /// The lookups run in Awake so they are in place before Start calls BuildGame.
    /// </summary>
    private void Awake()
    {
        this.gameBase = GameBase.GetService();
        this.gameUser = GameUser.GetUser(true);
        this.gameData = GameData.GetData(true);
    }

    private void Start()
    {
        BuildGame();
    }

    /// <summary>
    /// Gameplay runs on the fixed physics step, so the forces the hero's action code applies each
    /// update get a steady interval.
    /// </summary>
    private void FixedUpdate()
    {
        UpdateGame();
    }

    /// <summary>
    /// The clock and UI refresh run after all of the frame's Update calls and use the variable
    /// frame time.
    /// </summary>
    private void LateUpdate()
    {
        UpdateStatus();
    }

    /// <summary>
    /// Acts only in Init. It prepares the level, hero and objects but leaves the state unchanged,
    /// so nothing runs until StartGame is called.
    /// </summary>
    private void BuildGame()
    {
        if (m_gameState != GameState.Init) return;

        if (gameBase.levelManager != null)
            gameBase.levelManager.BuildGame();
        if (gameBase.heroManager != null)
            gameBase.heroManager.BuildGame();
        if (gameBase.objectManager != null)
            gameBase.objectManager.BuildGame();
    }

    private void UpdateGame()
    {
        if (m_gameState != GameState.Running) return;

        // Fixed step length, for example 0.02 under Unity's default physics settings, passed to
        // each manager.
        float deltaTime = Time.fixedDeltaTime;

        // The player controller takes no time step and is updated before the managers in each
        // step.
        if (gameBase.playerController != null)
            gameBase.playerController.UpdateGame();

        if (gameBase.levelManager != null)
            gameBase.levelManager.UpdateGame(deltaTime);
        if (gameBase.heroManager != null)
            gameBase.heroManager.UpdateGame(deltaTime);
        if (gameBase.objectManager != null)
            gameBase.objectManager.UpdateGame(deltaTime);
    }

    private void UpdateStatus()
    {
        if (m_gameState != GameState.Running) return;

        // Real frame time, which varies from frame to frame, unlike the fixed step used in
        // UpdateGame.
        float deltaTime = Time.deltaTime;

        if (gameBase.timeManager != null)
            gameBase.timeManager.UpdateTime(deltaTime);

        if (gameBase.dashboard != null)
            gameBase.dashboard.UpdateStatus(deltaTime);
        if (gameBase.scoreboard != null)
            gameBase.scoreboard.UpdateStatus(deltaTime);
    }

    public void StartGame()
    {
        if (m_gameState != GameState.Init) return;

        // gameData.StartGame runs here, before the state changes and before any manager is told
        // the game started.
        OnPreStartGame();

        // The state is set to Running before anyone is notified, so a listener that reads
        // gameState already sees the game as started. Listeners run in this order: UI first, then
        // the clock, then the level, hero and object managers.
        m_gameState = GameState.Running;

        if (gameBase.dashboard != null)
            gameBase.dashboard.OnStartGame();
        if (gameBase.scoreboard != null)
            gameBase.scoreboard.OnStartGame();

        if (gameBase.timeManager != null)
            gameBase.timeManager.OnStartGame();

        if (gameBase.levelManager != null)
            gameBase.levelManager.OnStartGame();
        if (gameBase.heroManager != null)
            gameBase.heroManager.OnStartGame();
        if (gameBase.objectManager != null)
            gameBase.objectManager.OnStartGame();

        OnPostStartGame();
    }

    public void FinishGame()
    {
        // The state becomes Finished before any listener runs. The hero manager's OnFinishGame
        // kills the hero, and HeroActor.KillHero calls back into this method. That call then
        // returns at the guard instead of notifying everyone twice. The same guard covers the case
        // where the hero's death started the finish.
        if (m_gameState != GameState.Running) return;
        m_gameState = GameState.Finished;

        OnPreFinishGame();

        if (gameBase.dashboard != null)
            gameBase.dashboard.OnFinishGame();
        if (gameBase.scoreboard != null)
            gameBase.scoreboard.OnFinishGame();

        if (gameBase.timeManager != null)
            gameBase.timeManager.OnFinishGame();

        if (gameBase.levelManager != null)
            gameBase.levelManager.OnFinishGame();
        if (gameBase.heroManager != null)
            gameBase.heroManager.OnFinishGame();
        if (gameBase.objectManager != null)
            gameBase.objectManager.OnFinishGame();

        OnPostFinishGame();
    }

    public void PauseGame()
    {
        // Unlike StartGame and ResumeGame, the state changes only after every listener has run, so
        // listeners still see Running while they pause.
        if (m_gameState != GameState.Running) return;

        OnPrePauseGame();

        if (gameBase.dashboard != null)
            gameBase.dashboard.OnPauseGame();
        if (gameBase.scoreboard != null)
            gameBase.scoreboard.OnPauseGame();

        if (gameBase.timeManager != null)
            gameBase.timeManager.OnPauseGame();

        if (gameBase.levelManager != null)
            gameBase.levelManager.OnPauseGame();
        if (gameBase.heroManager != null)
            gameBase.heroManager.OnPauseGame();
        if (gameBase.objectManager != null)
            gameBase.objectManager.OnPauseGame();

        m_gameState = GameState.Paused;

        OnPostPauseGame();
    }

    public void ResumeGame()
    {
        // Only a paused game can resume. A resume request while in Init or Finished is ignored.
        if (m_gameState != GameState.Paused) return;

        OnPreResumeGame();

        m_gameState = GameState.Running;

        if (gameBase.dashboard != null)
            gameBase.dashboard.OnResumeGame();
        if (gameBase.scoreboard != null)
            gameBase.scoreboard.OnResumeGame();

        if (gameBase.timeManager != null)
            gameBase.timeManager.OnResumeGame();

        if (gameBase.levelManager != null)
            gameBase.levelManager.OnResumeGame();
        if (gameBase.heroManager != null)
            gameBase.heroManager.OnResumeGame();
        if (gameBase.objectManager != null)
            gameBase.objectManager.OnResumeGame();

        OnPostResumeGame();
    }

    private void OnPreStartGame()
    {
        gameData.StartGame();
    }

    private void OnPreFinishGame()
    {

    }

    private void OnPostStartGame()
    {

    }

    /// <summary>
    /// The session is closed in a set order: gameData.FinishGame, then gameUser.UpdateGame, then
    /// the save. The cumulative gameUser totals reported below are therefore read only after
    /// UpdateGame has run.
    /// </summary>
    private void OnPostFinishGame()
    {
        gameData.FinishGame();
        gameUser.UpdateGame();
        // Data is saved before any platform report. The achievement checks below are independent
        // thresholds, so one game can report several tiers. For example, with foodScored at 7, the
        // 1-food and 5-food achievements are reported and the 10-food one is not. Every tier
        // already reached is reported again at every finish.
        PlayerData.SaveData();

        // 유저 스코어 기록
        SocialPlatform.ReportScore(gameData.scorePoint);
        // 최대 폭탄 개수 달성
        SocialPlatform.ReportScore("LEADERBOARD_ID_MAX_BOMBS", gameData.bombScored);
        // 최대 점수 달성
        SocialPlatform.ReportScore("LEADERBOARD_ID_MAX_SCORE", gameData.scorePoint);
        // 누적 폭탄 개수 달성
        SocialPlatform.ReportScore("LEADERBOARD_ID_TOTAL_BOMBS", gameUser.totalBombs);
        // 누적 플레이 시간 달성: 초단위를 1000 곱해 밀리초단위로 기록을 잰다 
        SocialPlatform.ReportScore("LEADERBOARD_ID_TOTAL_TIME", gameUser.totalTime * 1000);

        // 업적 보고
        if (1 <= gameData.foodScored) SocialPlatform.ReportProgress("ACHIEVEMENT_ID_FOOD_1");
        // 사과 5 개 먹기
        if (5 <= gameData.foodScored) SocialPlatform.ReportProgress("ACHIEVEMENT_ID_FOOD_5");
        // 사과 10 개 먹기
        if (10 <= gameData.foodScored) SocialPlatform.ReportProgress("ACHIEVEMENT_ID_FOOD_10");

        // 폭탄 10 개 먹기
        if (10 <= gameData.bombScored) SocialPlatform.ReportProgress("ACHIEVEMENT_ID_BOMB_10");
        // 폭탄 50 개 먹기
        if (50 <= gameData.bombScored) SocialPlatform.ReportProgress("ACHIEVEMENT_ID_BOMB_50");
        // 폭탄 100 개 먹기
        if (100 <= gameData.bombScored) SocialPlatform.ReportProgress("ACHIEVEMENT_ID_BOMB_100");

        // 10점 달성하기
        if (10 <= gameData.scorePoint) SocialPlatform.ReportProgress("ACHIEVEMENT_ID_SCORE_10");
        // 50점 달성하기
        if (50 <= gameData.scorePoint) SocialPlatform.ReportProgress("ACHIEVEMENT_ID_SCORE_50");
        // 100점 달성하기
        if (100 <= gameData.scorePoint) SocialPlatform.ReportProgress("ACHIEVEMENT_ID_SCORE_100");
        // 300점 달성하기
        if (300 <= gameData.scorePoint) SocialPlatform.ReportProgress("ACHIEVEMENT_ID_SCORE_300");
        // 500점 달성하기
        if (500 <= gameData.scorePoint) SocialPlatform.ReportProgress("ACHIEVEMENT_ID_SCORE_500");
        // 1000점 달성하기
        if (1000 <= gameData.scorePoint) SocialPlatform.ReportProgress("ACHIEVEMENT_ID_SCORE_1000");

        // 누적 식량 50 개
        if (50 <= gameUser.totalFoods) SocialPlatform.ReportProgress("ACHIEVEMENT_ID_TOTAL_FOOD_50");
        // 누적 식량 100 개
        if (100 <= gameUser.totalFoods) SocialPlatform.ReportProgress("ACHIEVEMENT_ID_TOTAL_FOOD_100");

        // 누적 폭탄 500 개
        if (500 <= gameUser.totalBombs) SocialPlatform.ReportProgress("ACHIEVEMENT_ID_TOTAL_BOMB_500");
        // 누적 폭탄 1000 개
        if (1000 <= gameUser.totalBombs) SocialPlatform.ReportProgress("ACHIEVEMENT_ID_TOTAL_BOMB_1000");

        // The scene is told last, after all reporting. If no GameScene is found, the session still
        // ends but no scene-level finish runs.
        GameScene scene = GameScene.FindScene();
        if (scene != null)
            scene.FinishGame();
    }

    private void OnPrePauseGame()
    {

    }

    private void OnPreResumeGame()
    {

    }

    private void OnPostPauseGame()
    {

    }

    private void OnPostResumeGame()
    {

    }

    /// <summary>
    /// Unity calls this when the application is paused or resumed. Because of the guards in
    /// PauseGame and ResumeGame, going to the background outside Running, or returning while not
    /// Paused, changes nothing.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            PauseGame();
        }
        else
        {
            ResumeGame();
        }
    }
}
