// The rules, branches and error paths the jobs rest on, one fact per group of related cases.
using System;
using System.IO;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;
using Xunit;
using ZombieProject;

/// <summary>
/// Each fact covers one group of rules: save files, helpers, language cycling, scoring, stages,
/// touch, sound, the cover and round-state order. Every fact that changes saves ends with
/// ResetSaves.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Deletes the save files and reloads both stores, so later tests start from default options
    /// and an empty player.
    /// </summary>
    static void ResetSaves() { Play.DeleteSaves(); OptionData.LoadData(); PlayerData.LoadData(); }

    [Fact]
    public void SaveFilesReadPlainJsonAndRoundTripEncrypted()
    {
        Play.Start();
        LanguageType system = LocalizedSystem.languageType;
        // A language other than the system one is needed so a value read back from disk cannot be
        // mistaken for the fallback.
        LanguageType other = system == LanguageType.Korean ? LanguageType.Chinese : LanguageType.Korean;

        // plain JSON; an unknown language name falls back to the system language
        File.WriteAllText(Play.optionFile, "{\"sound_option\":{\"music_enabled\":false,\"effect_enabled\":false},\"language_type\":\"Klingon\"}");
        OptionData.LoadData();
        Assert.Equal((false, false, system), (OptionData.musicEnabled, OptionData.effectEnabled, OptionData.languageType));

        OptionData.languageType = other;
        OptionData.SaveData();
        // After saving, the file starts with neither '{' nor a space, so it is not plain JSON, yet
        // it loads back after ResetData.
        Assert.Matches("^[^{ ]", File.ReadAllText(Play.optionFile));
        OptionData.ResetData();
        OptionData.LoadData();
        Assert.Equal((false, false, other), (OptionData.musicEnabled, OptionData.effectEnabled, OptionData.languageType));

        File.WriteAllText(Play.playerFile, "{\"user_data\":{\"best_score\":42,\"total_bombs\":3,\"total_foods\":4,\"total_time\":50}}");
        PlayerData.LoadData();
        GameUser user = GameUser.GetUser(true);
        PlayerData.SaveData();
        Assert.Matches("^[^{ ]", File.ReadAllText(Play.playerFile));
        PlayerData.ResetData();
        PlayerData.LoadData();
        // The player totals come back unchanged from the encrypted save, with total time held as a
        // long.
        Assert.Equal((42, 3, 4, 50L), (user.bestScore, user.totalBombs, user.totalFoods, user.totalTime));

        ResetSaves();
    }

    [Theory]
    [InlineData("")]
    [InlineData("not a save")]
    [InlineData(" [1,2]")]
    public void UnreadableSaveFilesResetToDefaults(string content)
    {
        Play.Start();
        // Non-default values are set first so the reset to defaults is visible.
        OptionData.musicEnabled = false;
        GameUser.GetUser(true).ParseData(JsonMapper.ToObject("{\"best_score\":9}"));
        File.WriteAllText(Play.optionFile, content);
        File.WriteAllText(Play.playerFile, content);
        OptionData.LoadData();
        PlayerData.LoadData();
        // Empty, non-JSON and JSON-array content all leave music and effects on and the system
        // language.
        Assert.Equal((true, true, LocalizedSystem.languageType), (OptionData.musicEnabled, OptionData.effectEnabled, OptionData.languageType));
        GameUser user = GameUser.GetUser(true);
        // The player numbers fall back to zero as well, even though best was 9 before loading.
        Assert.Equal((0, 0, 0, 0L), (user.bestScore, user.totalBombs, user.totalFoods, user.totalTime));

        ResetSaves();
    }

    [Fact]
    public void SecurityAndJsonHelpersGiveNothingForBadInput()
    {
        string text = "점수 ✓ 日本語 {\"a\":1}";
        // Text mixing several scripts and JSON survives encryption and decryption unchanged.
        Assert.Equal(text, SecurityHelper.DecryptData(SecurityHelper.EncryptData(text)));
        foreach (string bad in new[] { "not base64!", Convert.ToBase64String(new byte[20]), Convert.ToBase64String(new byte[48]), "" })
            Assert.Equal("", SecurityHelper.DecryptData(bad));

        // Empty, truncated and non-JSON text all give null.
        foreach (string bad in new[] { "", "{\"a\":", "not json" }) Assert.Null(JSONHelper.ToObject(bad));

        JsonData data = JSONHelper.ToObject("{\"b\":true,\"s\":\"x\",\"i\":3,\"l\":5000000000,\"n\":null}");
        // A missing key or a JSON null returns the given default.
        Assert.True(JSONHelper.GetBoolMember(data, "missing", true));
        Assert.False(JSONHelper.GetBoolMember(data, "n", false));
        // A member of the wrong type also returns the default: "i" is a number, so the string
        // default "d" comes back.
        Assert.Equal("d", JSONHelper.GetStringMember(data, "i", "d"));
        // A string, or 5000000000, which is beyond int range, both give the int default 7.
        Assert.Equal((7, 7), (JSONHelper.GetIntMember(data, "s", 7), JSONHelper.GetIntMember(data, "l", 7)));
        // Longs accept ints (3 becomes 3L) and large values, but a bool gives the default 9.
        Assert.Equal((3L, 5000000000L, 9L), (JSONHelper.GetLongMember(data, "i", 0), JSONHelper.GetLongMember(data, "l", 0), JSONHelper.GetLongMember(data, "b", 9)));
        // Asking a JSON array for a member returns the default.
        Assert.Equal(4, JSONHelper.GetIntMember(JSONHelper.ToObject("[1]"), "i", 4));
    }

    [Fact]
    public void LanguageCyclesAndNamesRoundTrip()
    {
        Play.Start();
        OptionData.languageType = LanguageType.Korean;
        // The language order runs Korean, English, Chinese, Japanese and back to Korean.
        foreach (LanguageType next in new[] { LanguageType.English, LanguageType.Chinese, LanguageType.Japanese, LanguageType.Korean }) {
            OptionData.ChangeLanguage();
            Assert.Equal(next, OptionData.languageType);
        }
        OptionData.languageType = LanguageType.None;
        OptionData.ChangeLanguage();
        // None is outside the cycle and stays None.
        Assert.Equal(LanguageType.None, OptionData.languageType);

        foreach (LanguageType type in Enum.GetValues<LanguageType>()) {
            // Every enum value survives a trip through its name and back.
            Assert.Equal(type, LocalizedSystem.ParseLanguageType(LocalizedSystem.GetLanguageName(type)));
        }
        // Parsing is case-sensitive: "korean" gives None, as does null.
        Assert.Equal((LanguageType.None, LanguageType.None), (LocalizedSystem.ParseLanguageType("korean"), LocalizedSystem.ParseLanguageType(null)));

        ResetSaves();
    }

    [Fact]
    public void FinishedRoundFoldsIntoTotalsAndStrictBest()
    {
        GameBase game = Play.Round();
        GameUser user = GameUser.GetUser(true);
        // Before the round the totals are best 6, bombs 2, foods 1 and time 100.
        user.ParseData(JsonMapper.ToObject("{\"best_score\":6,\"total_bombs\":2,\"total_foods\":1,\"total_time\":100}"));
        GameData data = GameData.GetData(true);
        data.AddScore(7);
        data.ScoreFood(2);
        data.ScoreBomb(3);
        Play.Do("wait 1");
        game.heroActor.TakeBomb(); // ends the round as in play
        Assert.True(data.playingTime >= 1);
        // With a score of 7, ScoreFood(2) and ScoreBomb(3), the round folds in as best 7 (7 > 6),
        // bombs 2 + 3 = 5, foods 1 + 2 = 3 and time 100 plus the round's playing time.
        Assert.Equal((7, 5, 3, 100 + data.playingTime), (user.bestScore, user.totalBombs, user.totalFoods, user.totalTime));
        Assert.True(data.renewalScore);

        game = Play.Round();
        user = GameUser.GetUser(true);
        user.ParseData(JsonMapper.ToObject("{\"best_score\":7}"));
        data = GameData.GetData(true);
        data.AddScore(7);
        game.heroActor.TakeBomb();
        // A score equal to the stored best of 7 is not a new best, so renewal stays false.
        Assert.False(data.renewalScore);
        Assert.Equal(7, user.bestScore);

        ResetSaves();
    }

    /// <summary>
    /// Returns the points one take earns. The object is made at stage 1 and the stage is set only
    /// before the take, so the score follows the stage at the moment of taking.
    /// </summary>
    static int Take(GameBase game, ObjectType type, bool mega, int stage)
    {
        Scenes.Set(game.levelManager, "m_stageLevel", 1); // below stage 3 no food turns mega by chance
        ObjectActor actor = game.objectManager.GenerateObject(type, new Vector3(3f, 8f, 0f));
        if (mega) actor.MakeMegaFood();
        Scenes.Set(game.levelManager, "m_stageLevel", stage);
        int before = GameData.GetData(true).scorePoint;
        actor.TakeObject();
        return GameData.GetData(true).scorePoint - before;
    }

    [Fact]
    public void TakenObjectsScoreByStageOnlyWhileTheHeroLives()
    {
        GameBase game = Play.Round();
        Assert.Equal(5, Take(game, ObjectType.Food, false, 1));
        Assert.Equal(10, Take(game, ObjectType.Food, true, 1));
        Assert.Equal(1, Take(game, ObjectType.Bomb, false, 1));
        // Between stage 1 and stage 5 a food rises from 5 to 13 points and a bomb from 1 to 3,
        // while making the food mega adds 5 at both stages.
        Assert.Equal(13, Take(game, ObjectType.Food, false, 5));
        Assert.Equal(18, Take(game, ObjectType.Food, true, 5));
        Assert.Equal(3, Take(game, ObjectType.Bomb, false, 5));
        // The six takes counted four foods and two bombs.
        Assert.Equal((4, 2), (GameData.GetData(true).foodScored, GameData.GetData(true).bombScored));

        ObjectActor food = game.objectManager.GenerateObject(ObjectType.Food, new Vector3(3f, 8f, 0f));
        ObjectActor bomb = game.objectManager.GenerateObject(ObjectType.Bomb, new Vector3(-3f, 8f, 0f));
        game.heroActor.TakeBomb();
        Assert.False(game.heroActor.IsAlive());
        bomb.UpdateObject(0.1f, GameState.Running); // a dead hero ends the hover
        // The dead hero releases the hovering bomb, which now falls under gravity.
        Assert.True(bomb.GetComponent<Rigidbody>().useGravity);
        bomb.TakeObject();
        int foods = GameData.GetData(true).foodScored;
        // After death, taking a bomb scores nothing.
        Assert.Equal(0, Take(game, ObjectType.Bomb, false, 5));
        food.TakeObject();
        // A food taken after death does not raise the food count.
        Assert.Equal(foods, GameData.GetData(true).foodScored);
        // Both live counts end at zero once these objects are taken.
        Assert.Equal((0, 0), (game.objectManager.foodCount, game.objectManager.bombCount));
        Play.Do("wait 0.3");
        // The taken food is destroyed within 0.3 s.
        Assert.True(food == null);

        ResetSaves();
    }

    [Fact]
    public void StageRisesWithTimeAndRaisesTheBombCap()
    {
        GameBase game = Play.Round();
        Assert.Equal(1, game.levelManager.stageLevel);
        Scenes.Set(game.levelManager, "m_stageTime", 0.25f);
        Play.Do("wait 0.6");
        float time = game.timeManager.playingTime;
        int stage = game.levelManager.stageLevel;
        // The stage is 1 plus whole 0.25 s spans of playing time, allowing one 0.02 s step of lag:
        // at time 0.6 it is 1 + 2 = 3.
        Assert.InRange(stage, 1 + (int)((time - 0.02f) / 0.25f), 1 + (int)(time / 0.25f));
        Assert.True(stage >= 3);
        // In a round started this way the bomb cap is stage - 1.
        Assert.Equal(stage - 1, game.objectManager.bombMax);

        GameData data = GameData.GetData(true);
        int created = data.bombCreated + data.foodCreated, count = game.objectManager.bombCount;
        // An unknown type creates nothing and leaves the creation and bomb counts unchanged.
        Assert.Null(game.objectManager.GenerateObject(ObjectType.Unknown, Vector3.zero));
        Assert.Equal((created, count), (data.bombCreated + data.foodCreated, game.objectManager.bombCount));
    }

    [Fact]
    public void TouchAtTheMiddleGoesRightAndReleaseStops()
    {
        GameBase game = Play.Round();
        HeroAction action = game.heroActor.GetComponent<HeroAction>();
        float x = game.heroActor.transform.position.x;
        Input.SetTouches(new Vector2(Screen.width / 2f, 100f));
        Play.Do("wait 0.2");
        // A touch at exactly half the screen width counts as right and hunts while the hero walks.
        Assert.True(action.direction);
        Assert.True(game.heroActor.transform.position.x > x);
        Assert.Equal(HeroBase.ActionState.Hunt, action.state);

        Input.SetTouches(new Vector2(Screen.width / 2f - 1f, 100f));
        Play.Do("wait 0.2");
        // One pixel left of the middle counts as left.
        Assert.False(action.direction);

        Input.SetTouches();
        Play.Do("wait 0.1");
        // With no touches the hero goes back to Idle.
        Assert.Equal(HeroBase.ActionState.Idle, action.state);
    }

    [Fact]
    public void SoundEffectsExpireAndBackgroundPlaysOnce()
    {
        Play.Open(TitleScene.NAME);
        SoundManager sound = SoundManager.GetManager(true);
        Assert.NotNull(sound.PlayEffectFromResources("Sounds/ButtonSelect"));
        Play.Do("wait 0.1");
        // An effect started now is reported as playing at 0.1 s and no longer at 0.3 s.
        Assert.True(sound.IsEffectPlaying("Sounds/ButtonSelect"));
        Play.Do("wait 0.2");
        Assert.False(sound.IsEffectPlaying("Sounds/ButtonSelect"));

        AudioClip clip = Resources.Load<AudioClip>("Music/Background");
        Assert.True(sound.IsBackgroundPlaying());
        // While the background is playing, a plain PlayBackground call refuses and returns null.
        Assert.Null(sound.PlayBackground(clip));
        Assert.NotNull(sound.PlayBackground(clip, true));
        // Forcing it with true replays the clip, and the background node still holds a single
        // child, so the old track is replaced rather than stacked.
        Assert.Equal(1, ((GameObject)Scenes.Field(sound, "m_backgroundNode").GetValue(sound)).transform.childCount);
    }

    [Fact]
    public void ScreenCoverCallsBackAfterFading()
    {
        Play.Open(TitleScene.NAME);
        ScreenCover cover = ScreenCover.FindCover();
        var image = (UnityEngine.UI.Image)Scenes.Field(cover, "m_coverImage").GetValue(cover);
        int shown = 0, hidden = 0;
        cover.ShowCover(() => shown++);
        Play.Do("wait 0.2");
        // The show callback has not run 0.2 s in; it runs exactly once by 0.8 s, with the cover
        // fully opaque.
        Assert.Equal(0, shown);
        Play.Do("wait 0.6");
        Assert.Equal(1, shown);
        Assert.Equal(1f, image.color.a);

        cover.HideCover(() => hidden++);
        Play.Do("wait 0.2");
        // Hiding works the same way in reverse and ends at alpha 0.
        Assert.Equal(0, hidden);
        Play.Do("wait 0.6");
        Assert.Equal(1, hidden);
        Assert.Equal(0f, image.color.a);
    }

    [Fact]
    public void GameManagerIgnoresStepsOutOfOrder()
    {
        Play.Open(GameScene.NAME);
        GameBase game = GameBase.GetService();
        GameManager manager = game.gameManager;
        manager.PauseGame();
        manager.ResumeGame();
        // Pause and resume before the round runs are ignored, and the state stays Init.
        Assert.Equal(GameState.Init, manager.gameState);

        Play.Do("wait 1", "press HideLayer", "wait 0.5");
        Assert.Equal(GameState.Running, manager.gameState);
        game.heroActor.TakeBomb(); // the hero's death finishes the round
        // The death sends five score reports.
        Assert.Equal(5, Regex.Matches(Play.Output(), @"score \d+ ->").Count);
        long time = GameUser.GetUser(true).totalTime;
        manager.FinishGame();
        manager.PauseGame();
        // Output returns only what was printed since the last read. A second FinishGame and a
        // pause after the finish add no reports, leave the state Finished and do not add the
        // playing time again.
        Assert.DoesNotMatch(@"score \d+ ->", Play.Output());
        Assert.Equal(GameState.Finished, manager.gameState);
        Assert.Equal(time, GameUser.GetUser(true).totalTime);

        game = Play.Round(); // ended directly while the hero lives: one finish only
        manager = game.gameManager;
        manager.FinishGame();
        // Finishing directly while the hero lives still sends exactly one set of five reports, and
        // it also leaves the hero dead.
        Assert.Equal(5, Regex.Matches(Play.Output(), @"score \d+ ->").Count);
        Assert.False(game.heroActor.IsAlive());

        ResetSaves();
    }
}
