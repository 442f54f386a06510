// One test a job of the game, through the scenes as the example builds them.
using System.IO;
using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;
using ZombieProject;

/// <summary>
/// Each fact drives one job of the game from the player's side. Play.Start or Play.Open sets up the
/// scene. Play.Do runs scripted steps such as "wait", "press", "hold", "pause" and "resume" and
/// returns the text the run printed. The asserts then check both the live scene objects and that
/// text, which carries the sounds, opened pages and reported scores.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Compared against each scene class's NAME constant to tell where a run has got to.
    /// </summary>
    static string Scene() { return SceneManager.GetActiveScene().name; }

    /// <summary>
    /// Split yields one more piece than there are occurrences, so subtracting one counts them: "x
    /// sound y sound" splits on "sound" into 3 pieces, giving 2.
    /// </summary>
    static int Count(string text, string word) { return text.Split(word).Length - 1; }

    static bool Unlocked(string id)
    {
        bool unlocked = false;
        // The flag is read on the very next line, so the callback must have run before
        // LoadAchievements returns; a deferred callback would leave the result false.
        Social.LoadAchievements(list => unlocked = System.Array.Exists(list, a => a.id == id && a.completed));
        return unlocked;
    }

    [Fact]
    public void BootLoadsSavesSignsInAndStartsTheIntro()
    {
        // The save is written as plain JSON before the start, and keepSaves: true is what lets
        // boot read it instead of starting from empty data.
        File.WriteAllText(Play.playerFile, "{\"user_data\":{\"best_score\":42}}");
        Play.Start(keepSaves: true);
        Assert.Equal(42, GameUser.GetUser(true).bestScore);
        Assert.True(Social.localUser.authenticated);
        // The boot scene hands over to the intro only after time passes, here a single 0.02 s
        // step.
        Play.Do("wait 0.02");
        Assert.Equal(IntroScene.NAME, Scene());
    }

    [Fact]
    public void IntroShowsMessagesThenTitle()
    {
        Play.Start();
        // At 1.4 s neither message has played yet.
        Play.Do("wait 1.4");
        var message1 = Play.Node("Message1").GetComponent<Animator>();
        var message2 = Play.Node("Message2").GetComponent<Animator>();
        Assert.Null(message1.playedState);
        Play.Do("wait 0.2");
        // By 1.6 s the first message is showing and the second is still untouched.
        Assert.Equal("Showing", message1.playedState);
        Assert.Null(message2.playedState);
        Play.Do("wait 2");
        // The second message shows by 3.6 s.
        Assert.Equal("Showing", message2.playedState);
        Play.Do("wait 2.4");
        // At 6.0 s the intro is still active, and by 6.4 s the title has replaced it.
        Assert.Equal(IntroScene.NAME, Scene());
        Play.Do("wait 0.4");
        Assert.Equal(TitleScene.NAME, Scene());
    }

    [Fact]
    public void IntroTapSkipsToTitleOnlyAfterSplash()
    {
        Play.Start();
        // A press at 0.5 s, still inside the splash, gives no button sound and does not leave the
        // intro. At 1.1 s the same press plays ButtonSelect and reaches the title within 0.4 s.
        Assert.DoesNotContain("ButtonSelect", Play.Do("wait 0.5", "press OnScreenButtonTouched", "wait 0.6"));
        Assert.Equal(IntroScene.NAME, Scene());
        Assert.Contains("ButtonSelect", Play.Do("press OnScreenButtonTouched", "wait 0.4"));
        Assert.Equal(TitleScene.NAME, Scene());
    }

    [Fact]
    public void TitleStartOpensTheGameWithTheGuide()
    {
        Play.Open(TitleScene.NAME);
        string output = Play.Do("press OnStartButtonPressed");
        Assert.True(output.IndexOf("sound HeroHello") < output.IndexOf("sound ButtonSelect"));
        Play.Do("wait 0.1");
        Assert.Equal(GameScene.NAME, Scene());
        // The game scene opens with its guide overlay present.
        Assert.NotNull(Play.Find<GuideScene>());
    }

    [Fact]
    public void TitleStoreOpensStorePageAndReportsAchievement()
    {
        Play.Open(TitleScene.NAME);
        // Opening an external page shows up in the output as an "open" line with the address; the
        // store press also unlocks an achievement as a side effect.
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.lanvelin.zombie", Play.Do("press OnStoreButtonPressed"));
        Assert.True(Unlocked("YOUR_STORE_ACHIEVEMENT_ID"));
    }

    [Fact]
    public void TitleAboutPanelOpensAndCloses()
    {
        Play.Open(TitleScene.NAME);
        var title = Play.Find<TitleScene>();
        Play.Do("press OnAboutButtonPressed");
        Assert.True(title.aboutPanel.activeSelf);
        Play.Do("press OnAboutPanelTouched");
        Assert.False(title.aboutPanel.activeSelf);
    }

    [Fact]
    public void TitleOptionsToggleAndAreSavedForTheNextStart()
    {
        Play.Open(TitleScene.NAME);
        // English is set first so that one language press lands on Chinese, the next language in
        // the cycle, which the logo sprite then reflects.
        OptionData.languageType = LanguageType.English;
        Play.Do("press OnOptionButtonPressed");
        Assert.True(Play.Find<OptionPopup>() != null);
        var sound = SoundManager.GetManager(true);
        Assert.True(sound.IsBackgroundPlaying());
        // Turning music off stops the background track immediately, not just for later scenes.
        Play.Do("press OnMusicButtonPressed");
        Assert.False(sound.IsBackgroundPlaying());
        // With effects now off, pressing buttons produces no ButtonSelect sound.
        Assert.DoesNotContain("ButtonSelect", Play.Do("press OnEffectButtonPressed", "press OnAboutButtonPressed", "press OnAboutPanelTouched"));
        Play.Do("press OnLanguageButtonPressed");
        Assert.Equal("logo_Chinese", Play.Node("Logo").GetComponent<Image>().sprite.name);
        Play.Do("press OnCloseButtonPressed");
        Assert.Null(Play.Find<OptionPopup>());

        // Restarting with keepSaves shows that the toggles and language chosen above were written
        // out and are read back at the next start.
        Play.Start(keepSaves: true);
        Assert.False(OptionData.musicEnabled);
        Assert.False(OptionData.effectEnabled);
        Assert.Equal(LanguageType.Chinese, OptionData.languageType);
        // Music and effects are both off, so a second of the new run prints no sound lines at all.
        Assert.DoesNotContain("sound", Play.Do("wait 1"));
        Play.Start();
    }

    [Fact]
    public void TitleHiddenPictureOpensOnTwelfthPress()
    {
        Play.Open(TitleScene.NAME);
        var title = Play.Find<TitleScene>();
        // Eleven presses leave the hidden picture closed.
        for (int i = 0; i < 11; i++) Play.Do("press OnPictureButtonPressed");
        Assert.False(title.picturePanel.activeSelf);
        // The twelfth press opens it.
        Play.Do("press OnPictureButtonPressed");
        Assert.True(title.picturePanel.activeSelf);
        Play.Do("press OnPicturePanelTouched");
        Assert.False(title.picturePanel.activeSelf);
        // After closing, one more press reopens it at once, so the count is not started over when
        // the panel closes.
        Play.Do("press OnPictureButtonPressed");
        Assert.True(title.picturePanel.activeSelf);
    }

    [Fact]
    public void TitleAchievementsSignInFirstThenShow()
    {
        Play.Open(TitleScene.NAME);
        // A fresh PlayGamesPlatform starts out signed out. The finally block reactivates the
        // default platform so later tests find the usual one.
        Social.Active = new PlayGamesPlatform();
        try {
            string output = Play.Do("press OnAchievementButtonPressed");
            // The first press only signs in, and the achievements view waits for a second press.
            Assert.Contains("signed in", output);
            Assert.DoesNotContain("achievements", output);
            Assert.Contains("achievements", Play.Do("press OnAchievementButtonPressed"));
        } finally {
            PlayGamesPlatform.Activate();
        }
    }

    [Fact]
    public void GameGuideStartsTheRoundOnceShown()
    {
        // The colour theme is enabled before the scene opens so the camera background gets tinted;
        // FinishTheme at the end turns it off again.
        ThemeManager.EnableColorTheme();
        Play.Open(GameScene.NAME);
        var game = GameBase.GetService();
        // A press at 0.5 s comes too early to dismiss the guide, so the round stays in Init.
        Play.Do("press HideLayer", "wait 0.5");
        Assert.Equal(GameState.Init, game.gameManager.gameState);
        // Of the two presses at 0.9 s only one plays ButtonSelect; the second is ignored while the
        // guide is already going away.
        Assert.Equal(1, Count(Play.Do("wait 0.4", "press HideLayer", "press HideLayer"), "ButtonSelect"));
        Play.Do("wait 0.5");
        // Half a second after dismissal the round is Running.
        Assert.Equal(GameState.Running, game.gameManager.gameState);
        Assert.NotEqual(Color.white, Camera.main.backgroundColor);
        Play.Find<ThemeManager>().FinishTheme();
    }

    [Fact]
    public void GameHeroWalksWhereTheScreenIsHeld()
    {
        var game = Play.Round();
        Transform hero = game.heroActor.transform;
        // Holding the left side for 0.5 s carries the hero past x = -0.5, and direction false
        // means facing left.
        Play.Do("hold left 0.5");
        Assert.True(hero.position.x < -0.5f);
        Assert.False(game.heroActor.direction);
        Play.Do("wait 0.1");
        // Releasing returns the hero to Idle within 0.1 s.
        Assert.Equal(HeroBase.ActionState.Idle, game.heroActor.heroAction.state);
        float x = hero.position.x;
        Play.Do("hold right 1");
        Assert.True(hero.position.x > x);
        // Holding both sides at once resolves to right (direction true) and puts the hero into
        // Hunt.
        Play.Do("hold left right 0.1");
        Assert.True(game.heroActor.direction);
        Assert.Equal(HeroBase.ActionState.Hunt, game.heroActor.heroAction.state);
    }

    [Fact]
    public void GameObjectsFallWithinTheWallsAndGrowInNumber()
    {
        Play.Open(GameScene.NAME);
        var game = GameBase.GetService();
        // One second in, the guide is dismissed and 0.8 s later the first food and a bomb exist.
        Play.Do("wait 1", "press HideLayer", "wait 0.8");
        var food = game.objectManager.GetFirstFood();
        var bomb = System.Array.Find(Object.FindObjectsOfType<ObjectActor>(), o => o.type == ObjectType.Bomb);
        // Spawns stay within the walls at |x| <= 4, and the food has already started falling from
        // y = 8.
        Assert.True(System.Math.Abs(food.transform.position.x) <= 4f && System.Math.Abs(bomb.transform.position.x) <= 4f);
        Assert.True(food.transform.position.y < 8f);
        Play.Do("wait 0.5");
        // The bomb still hovers at y = 8 at this point and has started to fall 0.4 s later.
        Assert.Equal(8f, bomb.transform.position.y);
        Play.Do("wait 0.4");
        Assert.True(bomb.transform.position.y < 8f);

        Assert.Equal(1, game.levelManager.stageLevel);
        // Scenes.Set writes a private field. A stage time of 0.1 s makes stages pass quickly, so
        // stage 3 or above is reached within 0.2 s.
        Scenes.Set(game.levelManager, "m_stageTime", 0.1f);
        Play.Do("wait 0.2");
        Assert.True(game.levelManager.stageLevel >= 3);
        // The bomb cap follows 3 + stage - 1, so stage 3 allows 5 bombs.
        Assert.Equal(3 + game.levelManager.stageLevel - 1, game.objectManager.bombMax);
        var foods = new ObjectActor[30];
        // The foods are spawned at y = 20, far above the play area, so none is taken while the
        // list is checked.
        for (int i = 0; i < foods.Length; i++) foods[i] = game.objectManager.GenerateObject(ObjectType.Food, new Vector3(0f, 20f, 0f));
        // From stage 3 on, a batch of 30 contains at least one mega food, doubled to scale 2, and
        // at least one ordinary food.
        Assert.Contains(foods, f => f.megaFood && f.transform.localScale == new Vector3(2f, 2f, 2f));
        Assert.Contains(foods, f => !f.megaFood);
    }

    [Fact]
    public void GameHeroEatsFoodAndScores()
    {
        var game = Play.Round();
        // A food 2 units above the hero lands on it within 0.6 s. At stage 1 that is worth 5,
        // shown in the Score text and as a "+5" popup on the dashboard.
        game.objectManager.GenerateObject(ObjectType.Food, game.heroActor.transform.position + new Vector3(0f, 2f, 0f));
        Assert.Contains("HeroDigest", Play.Do("wait 0.6"));
        Assert.Equal(5, GameData.GetData(true).scorePoint);
        Assert.Equal("5", Play.Node("Score").GetComponent<ImageText>().text);
        Assert.Contains(Play.Find<Dashboard>().GetComponentsInChildren<ImageText>(), t => t.text == "+5");

        // A food at x = 3 misses the hero and lands: FoodDrop plays, the object stays in the scene
        // and spins at 5 around y.
        var food = game.objectManager.GenerateObject(ObjectType.Food, new Vector3(3f, 2f, 0f));
        Assert.Contains("FoodDrop", Play.Do("wait 1"));
        Assert.True(food.dropped && food != null);
        Assert.Equal(5f, food.GetComponent<Rigidbody>().angularVelocity.y, 3);
        // Walking right for 1.5 s reaches the dropped food. Eating it adds another 5, for 10 in
        // total, and destroys it, which is why the destroyed object compares equal to null.
        Assert.Contains("HeroDigest", Play.Do("hold right 1.5"));
        Assert.Equal(10, GameData.GetData(true).scorePoint);
        Assert.True(food == null);
    }

    [Fact]
    public void GameBombsScoreOnTheGroundAndKillTheHero()
    {
        var game = Play.Round();
        var bomb = game.objectManager.GenerateObject(ObjectType.Bomb, new Vector3(3f, 2f, 0f));
        // A bomb at x = 3 reaches the ground, explodes, is destroyed and scores 1 at stage 1.
        Assert.Contains("HeroExplosion", Play.Do("wait 2"));
        Assert.True(bomb == null);
        Assert.Equal(1, GameData.GetData(true).scorePoint);

        // The camera position is kept so the shake on death can be seen and its end confirmed.
        Vector3 view = Camera.main.transform.position;
        game.objectManager.GenerateObject(ObjectType.Bomb, game.heroActor.transform.position + new Vector3(0f, 2f, 0f));
        string output = Play.Do("wait 1");
        // Polls in 0.02 s steps, at most 50 times (1 s), until the hero is dead, keeping all the
        // output.
        for (int i = 0; i < 50 && game.heroActor.IsAlive(); i++) output += Play.Do("wait 0.02");
        // One more short wait is added because the death sound may be printed just after the hero
        // stops being alive.
        Assert.Contains("HeroDeath", output + Play.Do("wait 0.04"));
        Assert.NotEqual(view, Camera.main.transform.position);
        Assert.True(game.heroActor.GetComponentInChildren<Animator>().IsTriggerSet("Fall"));
        Assert.Equal(GameState.Finished, game.gameManager.gameState);
        // A bomb that hits the hero adds nothing, so the score stays at the 1 from the grounded
        // bomb.
        Assert.Equal(1, GameData.GetData(true).scorePoint);
        Play.Do("wait 0.3");
        // Within 0.3 s the shake is over and the camera is back where it was.
        Assert.Equal(view, Camera.main.transform.position);
        Assert.Null(Play.Node("Death(Clone)"));
        // The death effect appears only after a further 1.3 s, not within the first 0.3 s.
        Play.Do("wait 1.3");
        Assert.NotNull(Play.Node("Death(Clone)"));
    }

    [Fact]
    public void GamePausesWhenTheAppLosesFocus()
    {
        var game = Play.Round();
        // The "pause" step stands for the app losing focus.
        Play.Do("hold left 0.3", "pause");
        Assert.Equal(GameState.Paused, game.gameManager.gameState);
        float x = game.heroActor.transform.position.x, time = game.timeManager.playingTime;
        // While paused, neither waiting nor holding moves the hero or advances playing time.
        Play.Do("wait 1", "hold right 1");
        Assert.Equal(x, game.heroActor.transform.position.x);
        Assert.Equal(time, game.timeManager.playingTime);
        // After resume, time runs again.
        Play.Do("resume", "wait 0.2");
        Assert.Equal(GameState.Running, game.gameManager.gameState);
        Assert.True(game.timeManager.playingTime > time);
    }

    [Fact]
    public void GameEndSavesReportsAndOpensTheResult()
    {
        var game = Play.Round();
        // One food on the hero gives 5 points, then a bomb on the hero ends the round.
        game.objectManager.GenerateObject(ObjectType.Food, game.heroActor.transform.position + new Vector3(0f, 2f, 0f));
        Play.Do("wait 1");
        game.objectManager.GenerateObject(ObjectType.Bomb, game.heroActor.transform.position + new Vector3(0f, 2f, 0f));
        Play.Do("wait 1");
        string output = "";
        for (int i = 0; i < 50 && game.heroActor.IsAlive(); i++) output += Play.Do("wait 0.02");

        string saved = File.ReadAllText(Play.playerFile);
        // The player save is no longer plain JSON, since it does not start with '{'. It decrypts
        // back to JSON holding the new best of 5.
        Assert.NotEqual('{', saved[0]);
        Assert.Contains("\"best_score\":5", SecurityHelper.DecryptData(saved));
        foreach (string board in new[] { "LEADERBOARD_ID_PLACEHOLDER", "LEADERBOARD_ID_MAX_BOMBS", "LEADERBOARD_ID_MAX_SCORE", "LEADERBOARD_ID_TOTAL_BOMBS", "LEADERBOARD_ID_TOTAL_TIME" }) {
            // Every one of the five boards receives a "score N -> board" line when the round ends.
            Assert.Contains(" -> " + board, output);
        }
        Assert.Contains("score 5 -> LEADERBOARD_ID_MAX_SCORE", output);
        Assert.True(Unlocked("ACHIEVEMENT_ID_FOOD_1"));

        // The GameOver node appears between 0.4 s and 0.6 s after the death.
        Play.Do("wait 0.4");
        Assert.Null(Play.Node("GameOver"));
        Play.Do("wait 0.2");
        Assert.Equal("Showing", Play.Node("GameOver").GetComponent<Animator>().playedState);
        // The switch to the result scene happens between 2.5 s and 2.9 s after GameOver starts
        // showing.
        Play.Do("wait 1.9");
        Assert.Equal(GameScene.NAME, Scene());
        Play.Do("wait 0.4");
        Assert.Equal(ResultScene.NAME, Scene());
        // The round beat the stored best, so the result shows the new-best label.
        Assert.NotNull(Play.Node("NewBestLabel"));
        Assert.Equal("5", Play.Node("Best").GetComponent<ImageText>().text);
    }

    [Fact]
    public void ResultShowsScoreBestAndOneTitle()
    {
        // A stored best of 42 against this run's score of 0 gives the plain best label rather than
        // the new-best one.
        File.WriteAllText(Play.playerFile, "{\"user_data\":{\"best_score\":42}}");
        Play.Open(ResultScene.NAME, keepSaves: true);
        Assert.Equal("0", Play.Node("Score").GetComponent<ImageText>().text);
        Assert.Equal("42", Play.Node("Best").GetComponent<ImageText>().text);
        Assert.NotNull(Play.Node("BestLabel"));
        Assert.Null(Play.Node("NewBestLabel"));
        // Exactly one of the three title nodes is present on the result screen.
        Assert.Single(new[] { "Title1", "Title2", "Title3" }, t => Play.Node(t) != null);
    }

    [Fact]
    public void ResultRetryReturnsToTitleWithVoiceThemeAndAd()
    {
        Play.Open(ResultScene.NAME);
        // The first two retry presses bring no LadyZombie voice, and the third does.
        string output = Play.Do("press OnRetryButtonPressed", "press OnRetryButtonPressed");
        Assert.DoesNotContain("LadyZombie", output);
        Assert.Contains("LadyZombie", Play.Do("press OnRetryButtonPressed"));
        Assert.True(ThemeManager.IsColorTheme() || ThemeManager.IsHeartTheme() || ThemeManager.IsFlowerTheme());
        // Presses four to seven show no interstitial ad; the eighth shows one.
        for (int i = 3; i < 7; i++) Assert.DoesNotContain("interstitial", Play.Do("press OnRetryButtonPressed"));
        Assert.Contains("interstitial shown", Play.Do("press OnRetryButtonPressed"));
        // The scene change to the title lands between 0.2 s and 0.3 s after that press.
        Play.Do("wait 0.2");
        Assert.Equal(ResultScene.NAME, Scene());
        Play.Do("wait 0.1");
        Assert.Equal(TitleScene.NAME, Scene());

        Play.Do("press OnStartButtonPressed", "wait 0.04");
        // Starting a game shows the HeartTheme or FlowerTheme node exactly when that theme was
        // chosen on retry.
        Assert.Equal(ThemeManager.IsHeartTheme(), Play.Node("HeartTheme") != null);
        Assert.Equal(ThemeManager.IsFlowerTheme(), Play.Node("FlowerTheme") != null);
        Play.Find<ThemeManager>().FinishTheme();
    }

    [Fact]
    public void ResultShareOpensTweetWithScoreInTheLanguage()
    {
        Play.Open(ResultScene.NAME);
        OptionData.languageType = LanguageType.English;
        GameData.GetData(true).AddScore(12);
        string output = Play.Do("press OnShareButtonPressed");
        // The tweet text is built in the current language with the score inserted and URL-encoded
        // ("!" as %21, spaces as %20).
        Assert.Contains("open https://twitter.com/intent/tweet?text=Hey%21%20I%20just%20got%2012%20score", output);
        // The store address travels URL-encoded in the url parameter.
        Assert.Contains("&url=https%3A%2F%2Fplay.google.com", output);
        Assert.True(Unlocked("YOUR_SHARE_ACHIEVEMENT_ID"));
    }

    [Fact]
    public void ResultLeaderboardSignsInFirstThenShows()
    {
        Play.Open(ResultScene.NAME);
        Social.Active = new PlayGamesPlatform();
        try {
            string output = Play.Do("press OnLeaderboardButtonPressed");
            Assert.Contains("signed in", output);
            // Signed out, the first press only signs in and shows no leaderboard.
            Assert.DoesNotContain("leaderboard", output);
        } finally {
            PlayGamesPlatform.Activate();
        }
        // Back on the default platform, the press shows the first board.
        Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER", Play.Do("press OnLeaderboardButtonPressed"));
    }

    [Fact]
    public void AdsBannerShowsOnceFromTheBoot()
    {
        // Play.firstBoot holds the output of the first boot in the run, where the bottom banner is
        // shown exactly once.
        Assert.Equal(1, Count(Play.firstBoot, "banner shown: YOUR_ADMOB_BANNER_AD_UNIT_ID Banner at Bottom"));
        Play.Start();
        SceneManager.LoadScene(BootScene.NAME);
        // Loading the boot scene again neither shows a second banner nor makes a second
        // BannerManager, and the first banner is still showing.
        Assert.DoesNotContain("banner", Play.Do("wait 0.1"));
        Assert.Single(Object.FindObjectsOfType<BannerManager>());
        Assert.True(BannerManager.FindManager().IsBannerShowing());
    }

    [Fact]
    public void SoundMusicPlaysOnceAcrossScenesAndOptionsRefuse()
    {
        Play.Start();
        // From the start, 6.5 s through the intro to the title and then into the game, background
        // music starts only once.
        Assert.Equal(1, Count(Play.Do("wait 6.5", "press OnStartButtonPressed", "wait 0.1"), "sound Background"));
        var sound = SoundManager.GetManager(true);
        sound.StopBackgroundMusic();
        OptionData.musicEnabled = false;
        OptionData.effectEnabled = false;
        // With music and effects turned off, both play calls refuse and return null.
        Assert.Null(sound.PlayBackgroundFromResources("Music/Background"));
        Assert.Null(sound.PlayEffectFromResources("Sounds/ButtonSelect"));
        // Nothing is heard through the guide and the first second of the round.
        Assert.DoesNotContain("sound", Play.Do("press HideLayer", "wait 1", "press HideLayer"));
        // Reloads the options so the turned-off flags set above do not stay in effect.
        OptionData.LoadData();
    }

    [Fact]
    public void EffectsAreMadeByTypeFromThePackage()
    {
        Play.Open(GameScene.NAME);
        var effects = Play.Find<EffectManager>();
        // CreateEffect instantiates the effect for the type at the given position, which is why
        // the object gets the "(Clone)" name.
        GameObject death = effects.CreateEffect(EffectType.Death, new Vector3(1f, 2f, 0f));
        Assert.Equal("Death(Clone)", death.name);
        Assert.Equal(new Vector3(1f, 2f, 0f), death.transform.position);
        // EffectType.None and a value outside the enum both give null.
        Assert.Null(effects.CreateEffect(EffectType.None));
        Assert.Null(effects.CreateEffect((EffectType)99));
    }

    [Fact]
    public void CanvasPointsFollowTheCamera()
    {
        Play.Open(GameScene.NAME);
        GameObject panel = Play.Find<Dashboard>().dashboard;
        Vector3 centre = CanvasManager.GetPanelPointFromWorld(panel, new Vector3(0f, 6f, 0f));
        // World (0, 6) maps to the middle of the 1080 x 1920 panel, so a panel pixel is 1/120 of a
        // world unit.
        Assert.Equal(new Vector2(540f, 960f), new Vector2(centre.x, centre.y));
        Vector3 corner = CanvasManager.GetPanelPointFromWorld(panel, new Vector3(4.5f, 14f, 0f));
        // World (4.5, 14) is 4.5 units right of and 8 units above that middle, which is 540 and
        // 960 px, landing on the top-right corner.
        Assert.Equal(new Vector2(1080f, 1920f), new Vector2(corner.x, corner.y));
        // A null panel gives the zero vector.
        Assert.Equal(Vector3.zero, CanvasManager.GetPanelPointFromWorld(null, Vector3.one));
    }

    [Fact]
    public void SpritesByIndexNameAndAtRandom()
    {
        Play.Open(ResultScene.NAME);
        var digits = Play.Node("Digits").GetComponent<SpritePackage>();
        Assert.Equal("digit0", digits.GetAsset(0).name);
        // Index 11 is past the last digit asset and returns null rather than throwing.
        Assert.Null(digits.GetAsset(11));
        // A lookup by "+" returns the digit+ sprite.
        Assert.Equal("digit+", digits.FindAsset("+").name);
        Assert.StartsWith("digit", digits.RandomAsset().name);

        // The package is added while its object is inactive, and the asset only after that.
        var node = new GameObject("Unnamed");
        node.SetActive(false);
        var package = node.AddComponent<SpritePackage>();
        package.assetList.Add(new SpritePackage.AssetInfo { asset = new Sprite { name = "heart" } });
        node.SetActive(true);
        // Once the object is activated the asset added earlier can be found by its name.
        Assert.Equal("heart", package.FindAsset("heart").name);
    }

    /// <summary>
    /// Serves only as the type argument for the generic wrapper below.
    /// </summary>
    class Connected : Result { }

    [Fact]
    public void JniWrapperCreatesTheJavaObjectWithTheClient()
    {
        var client = new GoogleApiClient(new System.IntPtr(5));
        var method = new Games_BaseGamesApiMethodImpl<Connected>(client);
        // Built from a client, the wrapper names its Java class, passes the client as its one
        // constructor argument and owns a non-zero raw object.
        Assert.Equal("com/google/android/gms/games/Games$BaseGamesApiMethodImpl", method.ClassName);
        Assert.Equal(new object[] { client }, method.Arguments);
        Assert.NotEqual(System.IntPtr.Zero, method.RawObject);
        // Built from a raw pointer, it keeps that pointer as its object.
        Assert.Equal(new System.IntPtr(9), new Games_BaseGamesApiMethodImpl<Connected>(new System.IntPtr(9)).RawObject);
    }
}
