/*
 * Drives the game end to end through the test engine. Each test starts a run with chosen saved
 * prefs, builds the scene and runs its first frames. It then presses named buttons, taps board
 * cells or sends Escape, and checks the pages, board units, prefs, sound flags and ad counters
 * that result. Every acting helper settles the scene afterwards, so asserts see the state once
 * moves and page flips finish. Tests share the static Engine and SoundManager state, so each run
 * resets both first. The persistent data path points at a per-instance temp folder that is deleted
 * on disposal.
 */
using System;
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The game as the player uses it: the host's scene, presses, taps and the frames between them.
[Collection("Engine")]
public class GameTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own folder name and no
    /// test reads another's saved data.
    /// </summary>
    readonly string m_Dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    public GameTests()
    {
        // Set before any scene is built, so whatever the engine saves during the test lands in
        // this folder.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", m_Dir);
    }

    public void Dispose()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
        // One test sets the language, and a leftover value would change the captions in every
        // later test.
        Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", null);
        // A test that never saved anything may leave no folder; the recursive delete removes its
        // contents as well.
        if (Directory.Exists(m_Dir))
            Directory.Delete(m_Dir, true);
    }

    // The engine and the sound plugin start empty; saved prefs stay.
    static void Restart()
    {
        Engine.Reset();
        // The sound plugin's static state is cleared here too; otherwise a mute from the last run
        // would look like a restored setting in the next.
        SoundManager.Music = null;
        SoundManager.MusicMuted = false;
        SoundManager.SoundMuted = false;
        SoundManager.PlayedSounds.Clear();
    }

    // A new run of the game, with these prefs saved before it (key, value, key, value ...).
    static GameScene Start(params string[] prefs)
    {
        Restart();
        // Reads the prefs two at a time, so ("1", "Clear", "BGM", "Off") saves two keys; an odd
        // count throws IndexOutOfRangeException on the last key.
        for (int i = 0; i < prefs.Length; i += 2)
            PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
        GameScene s = GameScene.Build();
        // 2.5 seconds of frames let start-up finish before the test looks at the lobby.
        Engine.Run(2.5f);
        return s;
    }

    // Starts stage n on the game page.
    static GameScene Play(int stage)
    {
        GameScene s = Start();
        // The stage is chosen on the manager directly, so a stage that was never unlocked can be
        // played, as stages 30 and 50 are below.
        s.Game.SelectStage(stage);
        Press(s, "Play");
        return s;
    }

    static void Press(GameScene s, string name)
    {
        // Press returns false when no pressable button answers to the name, as with a locked stage
        // or one under the clear panel; the name becomes the failure message.
        Assert.True(s.Press(name), name);
        s.Settle();
    }

    static void Tap(GameScene s, int x, int y)
    {
        // Cells are addressed by column x and row y, the same as Cell(x, y).
        Assert.True(s.Tap(x, y));
        s.Settle();
    }

    static void Escape(GameScene s)
    {
        // Only the key state is set; the settle frames let the game read it, and each call toggles
        // the exit popup once.
        Input.SetKey(KeyCode.Escape);
        s.Settle();
    }

    static Entity At(GameScene s, int x, int y)
    {
        // Turns the unit id stored on the cell into its entity through BattleLib.
        return BattleLib.Instance.GetEntity(s.Cell(x, y).GetChildUnit());
    }

    static void AssertAnimal<T>(GameScene s, int x, int y, Dir dir) where T : Unit
    {
        // A unit's transform sits exactly on its cell only once its move has finished, so this
        // also checks that the move completed.
        Entity unit = At(s, x, y);
        Assert.IsType<T>(unit);
        Assert.Equal(dir, unit.dir);
        Assert.Equal(s.Cell(x, y).transform.position, unit.transform.position);
    }

    static void CreateUnit(GameScene s, int x, int y, int index)
    {
        // createUnit is private, so reflection is used to drop an extra unit, facing top, into a
        // laid-out stage before a tap.
        typeof(GameManager).GetMethod("createUnit", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(s.Game, new object[] { x, y, index, Dir.top });
    }

    /// <summary>
    /// The private counter behind interstitial ads, read and overwritten by reflection.
    /// </summary>
    static FieldInfo AdValue = typeof(GameManager).GetField("adValue", BindingFlags.Instance | BindingFlags.NonPublic);

    [Fact]
    public void FirstRunShowsStageOneInTheLobbyWithTheBoardsBuiltAndTheBanner()
    {
        // ShowCount is static and survives resets, so the test compares against the count taken
        // before start rather than against zero.
        int banners = BannerView.ShowCount;
        GameScene s = Start();

        Assert.False(s.OnGamePage);
        Assert.True(s.Menu.CurrentPanelIsLobby());
        Assert.Equal("1", s.LobbyStage.text);
        Assert.False(s.LobbyClear.enabled);
        Assert.Equal("Preview_1", s.LobbyPreview.sprite.name);
        Assert.Equal("Open", PlayerPrefs.GetString("1"));
        Assert.Equal("DogHouse", TableManager.GetAnimalBase(2).Prefab_Name);
        // The 6×6, 7×7 and 8×8 node arrays all exist after start, whatever the first stage's size.
        Assert.Equal(36, s.Game.gridNode.Length);
        Assert.Equal(49, s.Game.grid7x7Node.Length);
        Assert.Equal(64, s.Game.grid8x8Node.Length);
        // Checks the far corner node, the last one of the largest grid, to confirm the grid was
        // parented under its own root.
        Assert.Same(s.Game.Grid8x8Root.transform, s.Game.grid8x8Node[7, 7].transform.parent);
        Assert.Equal(banners + 1, BannerView.ShowCount);
        Assert.True(s.Bgm.isOn && s.Sfx.isOn);
        Assert.Equal("Goat", SoundManager.Music);
    }

    [Fact]
    public void StartComesBackOnTheHighestSavedStageWithTheSavedSound()
    {
        // Stage 2 is the highest key saved as Clear, so the lobby opens on it with its clear mark
        // shown.
        GameScene s = Start("1", "Clear", "2", "Clear", "BGM", "Off", "SFX", "Off");

        Assert.Equal("2", s.LobbyStage.text);
        Assert.True(s.LobbyClear.enabled);
        Assert.False(s.Bgm.isOn || s.Sfx.isOn);
        Assert.True(SoundManager.MusicMuted && SoundManager.SoundMuted);
    }

    [Fact]
    public void StageListShowsClearedOpenLockedAndOnlyOpenOnesPress()
    {
        // With stage 1 cleared, 2 open and 3 unsaved, the list shows all three states, and an
        // unsaved stage counts as locked.
        GameScene s = Start("1", "Clear", "2", "Open");
        Press(s, "Stages");

        StageObject[] list = s.Game.StageObjectList;
        Assert.Equal(54, list.Length);
        Assert.True(list[0].stageClear.gameObject.activeSelf && !list[0].stageLock.gameObject.activeSelf);
        Assert.True(!list[1].stageClear.gameObject.activeSelf && !list[1].stageLock.gameObject.activeSelf && list[1].button.activeSelf);
        Assert.True(list[2].stageLock.gameObject.activeSelf && !list[2].button.activeSelf);
        Assert.False(s.Press("3"));

        Press(s, "1");
        Assert.True(s.Menu.CurrentPanelIsLobby());
        Assert.Equal("1", s.LobbyStage.text);
        Assert.True(s.LobbyClear.enabled);
    }

    [Fact]
    public void LobbysHideStageListHidesTheListInsteadOfOpeningTheOptions()
    {
        GameScene s = Start();
        Press(s, "Stages");
        s.Menu.GetLobbyPanel().HideStageList();
        s.Settle();
        Assert.False(s.StageList.activeSelf || s.Menu.CurrentPanelIsStage());
        Assert.False(s.OptionPopup.activeSelf);
    }

    [Fact]
    public void PlayShowsTheBoardAndHintAndATapMovesTheDogRoundTheObstacle()
    {
        // The tutorial list starts at zero, so the hint for stage 2 is entry 1.
        GameScene s = Play(2);
        Assert.True(s.OnGamePage);
        Assert.True(s.Game.GridRoot.activeSelf && !s.Game.Grid7x7Root.activeSelf);
        Assert.True(s.Game.TutorialObjectList[1].activeSelf);
        Assert.Equal("If the way ahead is blocked, it always turns left.", s.TutorialTexts[1].text);

        Tap(s, 4, 2);   // the obstacle: nothing moves, the hint stays
        Assert.True(s.Game.TutorialObjectList[1].activeSelf);

        Tap(s, 1, 2);
        Assert.False(s.Game.TutorialObjectList[1].activeSelf);
        // The dog walks from (1,2) along row 2 and is blocked by the obstacle at (4,2). It turns
        // left to face top and ends on (3,3). The three cells it crossed keep its ObjId as
        // footprints.
        long dog = At(s, 3, 3).ObjId;
        AssertAnimal<DogUnit>(s, 3, 3, Dir.top);
        for (int x = 1; x <= 3; x++)
            Assert.Equal(dog, s.Cell(x, 2).GetChildFootPrint());
        Assert.Equal(0, At(s, 4, 2).Type);
        // Input is handed back once the move ends.
        Assert.True(s.Game.InputEnable);
    }

    [Fact]
    public void UnitsAreScaledByBoardSize()
    {
        // Stage 30 lays out on the 7×7 board with units scaled to 0.8; stage 50 uses the 8×8 board
        // at 0.7.
        GameScene s = Play(30);
        Assert.True(s.Game.Grid7x7Root.activeSelf && !s.Game.GridRoot.activeSelf);
        Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), At(s, 2, 6).transform.localScale);

        Press(s, "Lobby");
        s.Game.SelectStage(50);
        Press(s, "Play");
        Assert.True(s.Game.Grid8x8Root.activeSelf && !s.Game.Grid7x7Root.activeSelf);
        Assert.Equal(new Vector3(0.7f, 0.7f, 0.7f), At(s, 2, 4).transform.localScale);
    }

    [Fact]
    public void ClearShowsThePanelSavesAndNextGoesToTheLobbyOnTheNextStage()
    {
        GameScene s = Start();
        // With no stage chosen, Play opens stage 1. There one tap walks the dog into its house at
        // (4,3) and clears the stage.
        Press(s, "Play");
        Tap(s, 1, 3);

        AssertAnimal<DogUnit>(s, 4, 3, Dir.right);
        Assert.True(s.ClearObject.activeSelf && s.ClearEffect.activeSelf);
        Assert.Equal("1", s.ClearStage.text);
        Assert.Contains("StageClear", SoundManager.PlayedSounds);
        Assert.Equal("Clear", PlayerPrefs.GetString("1"));
        Assert.Equal("Open", PlayerPrefs.GetString("2"));
        Assert.False(s.Press("Retry"));   // the clear panel covers the page

        Press(s, "Next");
        Assert.False(s.OnGamePage);
        Assert.False(s.ClearObject.activeSelf);
        Assert.Equal("2", s.LobbyStage.text);

        // A new run reopens on stage 2 from the prefs that the clear saved.
        Assert.Equal("2", Start().LobbyStage.text);
    }

    [Fact]
    public void NextKeepsAClearedStageClearAndWrapsAfterTheLast()
    {
        GameScene s = Start("1", "Clear", "2", "Clear");
        // With stage 2 already Clear, Next must not lower it to Open.
        s.Game.currentStage = 1;
        s.Game.Next();
        Assert.Equal("Clear", PlayerPrefs.GetString("2"));

        // From the last of the 54 stages, Next wraps currentStage back to 1 and leaves stage 54
        // saved as Clear.
        s.Game.currentStage = 54;
        s.Game.Next();
        Assert.Equal(1, s.Game.currentStage);
        Assert.Equal("Clear", PlayerPrefs.GetString("54"));
    }

    [Fact]
    public void RetryLaysTheStageOutAfreshAndTheMovedAnimalsMoveAgain()
    {
        GameScene s = Play(3);
        Tap(s, 5, 3);
        AssertAnimal<DogUnit>(s, 2, 3, Dir.left);

        // Retry puts the dog back on its start cell with its start facing, wipes the footprints
        // and shows the hint again, so the same tap must repeat the same move.
        Press(s, "Retry");
        AssertAnimal<DogUnit>(s, 5, 3, Dir.left);
        Assert.True(s.Cell(4, 3).GetChildFootPrint() <= 0);
        Assert.True(s.Game.TutorialObjectList[2].activeSelf);

        Tap(s, 5, 3);
        AssertAnimal<DogUnit>(s, 2, 3, Dir.left);
    }

    [Fact]
    public void TheAdCounterShowsTheInterstitialAtEveryFifthCount()
    {
        GameScene s = Play(1);
        // Whatever the starting value in 0 to 3, the counter is set to 0. Four retries then take
        // it to 4 with no ad, and the fifth shows one interstitial and wraps it to 0.
        int start = (int)AdValue.GetValue(s.Game);
        Assert.InRange(start, 0, 3);

        AdValue.SetValue(s.Game, 0);
        int shown = InterstitialAd.ShowCount;
        for (int i = 0; i < 4; i++)
            Press(s, "Retry");
        Assert.Equal(shown, InterstitialAd.ShowCount);
        Press(s, "Retry");
        Assert.Equal(shown + 1, InterstitialAd.ShowCount);
        Assert.Equal(0, (int)AdValue.GetValue(s.Game));
    }

    [Fact]
    public void TheRewardedAdShowsThroughTheStandIn()
    {
        GameScene s = Play(1);
        // Advertisement keeps a static count and the last placement shown; the reward button must
        // add one show of the rewardedVideo placement.
        int shown = Advertisement.ShowCount;
        Press(s, "Reward");
        Assert.Equal(shown + 1, Advertisement.ShowCount);
        Assert.Equal("rewardedVideo", Advertisement.LastShown);
    }

    [Fact]
    public void OptionTogglesMuteAreSavedAndComeBackAfterARestart()
    {
        GameScene s = Start();
        Press(s, "Options");
        Assert.True(s.OptionPopup.activeSelf);
        Press(s, "BGM");
        Press(s, "SFX");
        Assert.True(SoundManager.MusicMuted && SoundManager.SoundMuted);
        Assert.Equal("Off", PlayerPrefs.GetString("BGM"));
        Assert.Equal("Off", PlayerPrefs.GetString("SFX"));

        // Opening the home link writes an OpenURL line to the console, so the console is captured
        // around the press and always restored in finally.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { Press(s, "Home"); }
        finally { Console.SetOut(console); }
        Assert.Contains("OpenURL: https://community.example/gamepage", output.ToString());

        Press(s, "Close");
        Assert.False(s.OptionPopup.activeSelf);

        // A fresh run reads the Off prefs back into both toggles and the SoundManager mute flags.
        s = Start();
        Assert.False(s.Bgm.isOn || s.Sfx.isOn);
        Assert.True(SoundManager.MusicMuted && SoundManager.SoundMuted);

        // The toggle also works from the game page: BGM is unmuted and On is saved.
        Press(s, "Play");
        Press(s, "Options");
        Press(s, "BGM");
        Assert.False(SoundManager.MusicMuted);
        Assert.Equal("On", PlayerPrefs.GetString("BGM"));
    }

    [Fact]
    public void EscapeTogglesTheExitPopupNoClosesItAndYesQuits()
    {
        GameScene s = Start();
        // Escape alternately opens and closes the popup.
        Escape(s);
        Assert.True(s.ExitPopup.activeSelf);
        Escape(s);
        Assert.False(s.ExitPopup.activeSelf);
        Escape(s);
        Press(s, "No");
        Assert.False(s.ExitPopup.activeSelf);
        Assert.False(Engine.QuitRequested);

        Escape(s);
        Press(s, "Yes");
        Assert.True(Engine.QuitRequested);

        // The flag is cleared between checks, so Yes, ExitGame and OnQuitGameClicked each prove on
        // their own that they request a quit.
        Engine.QuitRequested = false;
        s.Game.ExitGame();
        Assert.True(Engine.QuitRequested);
        Engine.QuitRequested = false;
        s.Menu.OnQuitGameClicked();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TutorialCaptionsAreKoreanWithTheKoreanSetting()
    {
        // Set before Play builds the scene; Dispose clears it afterwards.
        Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "Korean");
        GameScene s = Play(1);
        Assert.True(s.Game.TutorialObjectList[0].activeSelf);
        Assert.Equal("동물을 터치해서 집으로 보내주세요.", s.TutorialTexts[0].text);
        Assert.Equal("다른 동물의 발자국이 있어도 왼쪽으로 이동합니다.", s.TutorialTexts[2].text);
    }

    [Fact]
    public void UnlockOpensEveryStage()
    {
        GameScene s = Start();
        Press(s, "Unlock");
        Press(s, "Stages");
        Assert.All(s.Game.StageObjectList, stage => Assert.True(stage.button.activeSelf));
        // Stage 54 was never saved as Open, but after Unlock it can be pressed from the list.
        Press(s, "54");
        Assert.Equal("54", s.LobbyStage.text);
    }

    [Fact]
    public void GotoLobbyAndFirstBookFlipTheBooksPages()
    {
        GameScene s = Play(1);
        // The game page is book page 1 and the lobby is page 0; FirstBook turns to page 1 again.
        Assert.Equal(1, s.Book.CurrentPage);
        Press(s, "Lobby");
        Assert.Equal(0, s.Book.CurrentPage);
        Assert.True(s.Menu.CurrentPanelIsLobby());
        Assert.Contains("ButtonClick", SoundManager.PlayedSounds);

        s.Menu.FirstBook();
        Assert.Equal(1, s.Book.CurrentPage);
    }

    [Fact]
    public void PreviewLaysAStageOutInItsImageGrid()
    {
        GameObject go = new GameObject("Preview");
        Preview preview = go.AddComponent<Preview>();
        // A bare Preview with 15 named sprites and 36 images lays out a 6×6 stage without a scene.
        // The sprite names show which table kind each image holds.
        preview.spriteList = new Sprite[15];
        for (int i = 0; i < 15; i++)
            preview.spriteList[i] = new Sprite { name = "Kind" + i };
        preview.ImageList = new Image[36];
        for (int i = 0; i < 36; i++)
            preview.ImageList[i] = new GameObject("Image" + i).AddComponent<Image>();

        // Stage 3 is laid out before stage 2 to check that the second call clears the first; only
        // stage 2's three units stay enabled.
        preview.SettingStage(3);
        preview.SettingStage(2);

        Assert.Equal(3, Array.FindAll(preview.ImageList, image => image.enabled).Length);
        // Images are row-major, y*6 + x, so (1,2) is image 13. Kind0 is the sprite for table index
        // 1, and the dog there is rotated −90° about z to face right.
        Image dog = preview.ImageList[2 * 6 + 1];
        Assert.Equal("Kind0", dog.sprite.name);
        Assert.True(Quaternion.Euler(0, 0, -90) == dog.transform.rotation);
        // Kind1 is table index 2, the DogHouse, at (3,4).
        Assert.Equal("Kind10", preview.ImageList[2 * 6 + 4].sprite.name);
        Assert.Equal("Kind1", preview.ImageList[4 * 6 + 3].sprite.name);
    }

    [Fact]
    public void PreviewShowsAnimalsStandingOnCommonTiles()
    {
        // stage, x, y, the animal's table index on a cell that also gets a Common tile (102)
        int[,] units = { { 32, 2, 2, 3 }, { 32, 4, 2, 5 }, { 34, 1, 4, 1 }, { 34, 1, 5, 5 }, { 40, 6, 3, 5 },
            { 44, 2, 3, 1 }, { 44, 3, 3, 7 }, { 45, 3, 4, 1 }, { 45, 4, 3, 3 }, { 45, 4, 4, 5 }, { 45, 3, 3, 7 }, { 54, 6, 3, 3 } };
        // Kept past the loop so the last case, stage 54, can have its rotation checked.
        Image unit = null;
        for (int i = 0; i < units.GetLength(0); i++)
        {
            Preview preview = new GameObject("Preview").AddComponent<Preview>();
            // Of these sample stages, those up to 45 preview on 7×7 and the rest on 8×8.
            preview.size = units[i, 0] <= 45 ? 7 : 8;
            preview.spriteList = new Sprite[15];
            for (int k = 0; k < 15; k++)
                preview.spriteList[k] = new Sprite { name = "Kind" + k };
            preview.ImageList = new Image[preview.size * preview.size];
            for (int k = 0; k < preview.ImageList.Length; k++)
                preview.ImageList[k] = new GameObject("Image" + k).AddComponent<Image>();

            preview.SettingStage(units[i, 0]);
            // Expecting Kind(index − 1) shows that the animal, not the Common tile under it, is
            // drawn on that cell.
            unit = preview.ImageList[units[i, 2] * preview.size + units[i, 1]];
            Assert.Equal("Kind" + (units[i, 3] - 1), unit.sprite.name);
        }
        Assert.True(Quaternion.Euler(0, 0, 90) == unit.transform.rotation);   // stage 54's cat still faces left
    }

    [Fact]
    public void EachKindMovesByItsRule()
    {
        GameScene s = Play(3);
        Tap(s, 4, 0);
        // Stage 3's cat at (4,0) moves up and stops at (4,2).
        AssertAnimal<CatUnit>(s, 4, 2, Dir.top);

        s = Play(13);
        Tap(s, 2, 1);
        AssertAnimal<DuckUnit>(s, 2, 3, Dir.top);
        // The house is fetched before the duck enters, because afterwards the cell resolves to the
        // duck. Its sprite then switches to the occupied one.
        Entity house = At(s, 2, 5);
        Tap(s, 2, 3);
        AssertAnimal<DuckUnit>(s, 2, 5, Dir.top);
        // A housed animal has move set to false.
        Assert.False(At(s, 2, 5).move);
        Assert.Equal("DuckHouseIn", house.GetComponentInChildren<SpriteRenderer>().sprite.name);

        s = Play(21);
        Tap(s, 0, 3);   // a horse runs until it is stopped
        AssertAnimal<HorseUnit>(s, 5, 3, Dir.right);
        Assert.True(s.ClearObject.activeSelf);
    }

    [Fact]
    public void AnAnimalBlockedByAnotherKindsFootprintTurnsLeft()
    {
        GameScene s = Play(3);
        Tap(s, 4, 0);
        Tap(s, 4, 2);
        // The cat is moved twice to end at (4,4), which leaves its footprint on (4,3).
        AssertAnimal<CatUnit>(s, 4, 4, Dir.top);

        Tap(s, 5, 3);   // (4,3) has the cat's footprint
        // Heading left from (5,3), the dog meets the cat's footprint, turns left to face bottom
        // and runs to (5,0); the footprint stays the cat's.
        AssertAnimal<DogUnit>(s, 5, 0, Dir.bottom);
        Assert.Equal(At(s, 4, 4).ObjId, s.Cell(4, 3).GetChildFootPrint());
    }

    [Fact]
    public void AHouseTakesOnlyItsOwnKind()
    {
        GameScene s = Play(1);
        CreateUnit(s, 2, 3, 4);   // a cat's house in the dog's way
        Entity house = At(s, 2, 3);

        // The dog treats the other kind's house as a block, turns and ends at (0,5) facing left.
        // The house is untouched and the stage stays uncleared.
        Tap(s, 1, 3);
        AssertAnimal<DogUnit>(s, 0, 5, Dir.left);
        Assert.Same(house, At(s, 2, 3));
        Assert.False(s.ClearObject.activeSelf);
    }

    [Fact]
    public void ACommonTileHoldsNoUnitAndAnimalsCrossIt()
    {
        GameScene s = Play(1);
        // Index 102 marks the cell Common without placing a unit on it.
        CreateUnit(s, 2, 3, 102);
        Assert.True(s.Cell(2, 3).Common);
        Assert.True(s.Cell(2, 3).GetChildUnit() <= 0);

        // Tapping the Common cell finds no unit, so nothing moves; the dog then walks across it
        // into its house.
        Tap(s, 2, 3);
        Tap(s, 1, 3);
        AssertAnimal<DogUnit>(s, 4, 3, Dir.right);
        Assert.True(s.ClearObject.activeSelf);
    }

    [Fact]
    public void AHorseThatCannotMoveGivesTheInputBack()
    {
        GameScene s = Play(22);
        // The dog's footprints go on the three cells beside the horse at (0,2); the fourth side is
        // the board edge, so every way the horse could go is blocked.
        long dog = At(s, 5, 2).ObjId;
        s.Cell(1, 2).SetChildFootPrint(dog);
        s.Cell(0, 3).SetChildFootPrint(dog);
        s.Cell(0, 1).SetChildFootPrint(dog);

        // A horse that cannot move must hand input back, or every later tap would be ignored.
        Tap(s, 0, 2);
        Assert.True(s.Game.InputEnable);
        Assert.IsType<HorseUnit>(At(s, 0, 2));

        Tap(s, 5, 2);   // input is taken again
        // The dog having left (5,2) shows the second tap was taken.
        Assert.IsNotType<DogUnit>(At(s, 5, 2));
    }

    [Fact]
    public void AHorseRunsToTheEdgeOfABoardWiderThanItIsHigh()
    {
        GameScene s = Play(21);
        // Shrunk after layout: if the horse's run were bounded by gridHeight instead of the width,
        // it would stop at x = 4.
        s.Game.gridHeight = 5;   // six wide, five high
        Tap(s, 0, 3);
        AssertAnimal<HorseUnit>(s, 5, 3, Dir.right);
    }
}
