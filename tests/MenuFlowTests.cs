/*
 * Builds each scene by hand (the HUD camera with a sound script, buttons, dialogs, and the script
 * under test with its public fields set), then drives it through Host frames, presses, releases
 * and clicks, or by calling its listener methods directly. Scene loads are read from
 * Application.loadedLevelName, saved progress from PlayerPrefs and StaticVariables, and sounds
 * from the AudioSource that a sound-script field names. The audio field holds the sound script the
 * current test built. The two code tables feed the three sound theories at the end, which run once
 * with AudioListenerScript and once with AudioScript.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Menus, level picker, level HUD, dialogs and the two sound scripts, run as the game joins them.</summary>
public class MenuFlowTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every one.
    /// </summary>
    public MenuFlowTests() => Host.Reset();

    // Sound codes the game sends, the source each plays, and whether a playing one is left alone.
    static readonly (int code, string source, bool guarded)[] ListenerCodes =
    {
        (-1, "bgMusicAudioSource", false), (0, "tigerAttackSource", true), (1, "CrocodileAttackSource", true),
        (2, "eatingSource", false), (3, "LevelCompleteSource", true), (4, "LevelFailSource", true),
        (5, "tigerDeathSource", true), (6, "smallAttackSource", true), (7, "runSource", true), (8, "waterSplashSource", true), (9, "crashSource", true),
        (11, "HowlingSource", true), (12, "DeathSource", true), (13, "ElephantSource", true), (100, "runningLion", true), (111, "tigerAttackSource", false),
        (121, "elephentroarSource", false), (131, "wolfSource", false), (141, "horseSource", false),
        (500, "zebraSource", false), (501, "wolfSource", false), (502, "horseSource", false), (507, "dinosoundSource", false),
    };

    /// <summary>
    /// AudioScript's codes differ: 12 plays DeerDeathSource, 14 and 15 add horse and zebra deaths,
    /// and there are no codes of 100 and above.
    /// </summary>
    static readonly (int code, string source, bool guarded)[] ScriptCodes =
    {
        (-1, "bgMusicAudioSource", false), (0, "tigerAttackSource", true), (1, "CrocodileAttackSource", true),
        (2, "eatingSource", false), (3, "LevelCompleteSource", true), (4, "LevelFailSource", true),
        (5, "tigerDeathSource", true), (6, "smallAttackSource", true), (7, "runSource", true), (8, "waterSplashSource", true),
        (9, "crashSource", true), (11, "HowlingSource", true), (12, "DeerDeathSource", true), (13, "ElephantSource", true), (14, "HorseDeathSource", true), (15, "ZebraDeathSource", true),
    };

    /// <summary>
    /// Set by the scene builders and by tests that make a HudCamera, then read by later asserts in
    /// the same test.
    /// </summary>
    AudioListenerScript audio;

    /// <summary>The HudCamera object carrying AudioScript instead of AudioListenerScript.</summary>
    static AudioScript HudAudioScript()
    {
        // Named HudCamera and tagged HUDCamera, but carrying AudioScript. Every AudioClip field
        // gets a Host sound, so each source has something to play.
        var hud = Host.Obj("HudCamera", null, "HUDCamera");
        hud.transform.position = new Vector3(0, 0, -10);
        hud.AddComponent<Camera>();
        var sounds = hud.AddComponent<AudioScript>();
        foreach (var f in typeof(AudioScript).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(sounds, Host.Sound());
        return sounds;
    }

    static GameObject Hidden(string name)
    {
        var go = Host.Obj(name);
        // Made inactive before the first frame, so the scripts start with these panels closed.
        go.SetActive(false);
        return go;
    }

    /// <summary>A level scene: the HUD, the player and every object MainScript is given or finds.</summary>
    MainScript Level(float time = 60, int deer = 3)
    {
        audio = Host.HudCamera();
        // Two sources that MainScript finds by itself; the win and loss tests also look them up by
        // name.
        foreach (var n in new[] { "LevelSuccess", "LevelFail" }) Host.Add<AudioSource>(n).clip = Host.Sound();
        var m = Host.Add<MainScript>("Main");
        m.TargetTime = time;
        // TargetTime is the clock in seconds. DeerDied is the kill count the win test reaches by
        // setting NoofAnimalsDied to 3.
        m.DeerDied = deer;
        m.Player = Host.Obj("Player");
        m.Player.AddComponent<RadarSystem>();
        // The win and loss paths play attack and die on the player.
        Host.Clips(m.Player, 1, "attack", "die");
        m.ObjSuccess = Hidden("Success");
        m.ObjFail = Hidden("Fail");
        m.PauseObject = Hidden("Pause");
        m.Objective = Hidden("Objective");
        m.Skip = Hidden("Skip");
        m.Bars = Host.Obj("Bars");
        m.Controls = Host.Obj("Controls");
        m.AttackButton = Host.Obj("attackbutton");
        m.PauseButton = Host.Button("PauseButton", 6, 4);
        m.changeCameraToFace = Host.Button("CameraTurn", 6, 2);
        m.changeCameraView = Host.Button("CameraView", 6, 0);
        m.pivot = Host.Obj("Pivot");
        m.mainCamera = Host.Add<Camera>("MainCamera");
        m.faceCamera = Host.Add<Camera>("FaceCamera");
        // Only the main camera starts on; the view button swaps the two.
        m.faceCamera.enabled = false;
        m.TimeText = Host.Add<TextMesh>("Time");
        m.NoDeerDied = Host.Add<TextMesh>("Killed");
        return m;
    }

    PauseMenuButtons PauseMenu(MainScript m)
    {
        var pause = Host.Add<PauseMenuButtons>("PauseMenu");
        // Shares MainScript's pause panel and controls so that both scripts act on the same
        // objects. The LevelUp panel starts hidden.
        pause.PauseObj = m.PauseObject;
        pause.Controls = m.Controls;
        pause.levelup = Hidden("LevelUp");
        return pause;
    }

    static MainMenuScene Menu()
    {
        var menu = Host.Add<MainMenuScene>("Menu");
        menu.play = Host.Button("play", 0, 2);
        menu.sound = Host.Button("sound", 2, 0);
        menu.rateus = Host.Button("rateus", -2, 0);
        menu.moreapp = Host.Button("moreapp", 0, -2);
        menu.fbLike = Host.Button("fbLike", 4, 0);
        return menu;
    }

    /// <summary>The level picker: nine numbered level buttons, nine lock covers, back and video.</summary>
    LevelClickListeners Picker()
    {
        audio = Host.HudCamera();
        // The loading sprite starts disabled, and picking an unlocked level turns it on.
        Host.Add<SpriteRenderer>("loading").enabled = false;
        var dark = Host.Obj("DarkButtons");
        var bright = Host.Obj("BrightButtons");
        for (int i = 0; i < 9; i++)
        {
            // The covers are lock1 to lock9 under DarkButtons. The numbered buttons under
            // BrightButtons get Tagging = i, one less than their label, so button 2 carries 1.
            Host.Obj("lock" + (i + 1), dark.transform);
            Host.Button((i + 1).ToString(), i - 4, 0, bright.transform).GetComponent<DialogButton>().Tagging = i;
        }
        var picker = Host.Add<LevelClickListeners>("Levels");
        picker.Back = Host.Button("Back", -6, -4);
        picker.watchVideo = Host.Button("watchVideo", 6, -4);
        return picker;
    }

    [Fact]
    public void SplashAsksForTheMainMenuAfterOneAndAHalfSeconds()
    {
        Host.Add<LoadingScript>("Loading");
        // A zero-length first frame runs Start without moving the clock.
        Host.Frames(1, 0);
        // Five quarter seconds make 1.25 s, with nothing loaded yet. The sixth reaches 1.5 s and
        // loads MainMenuScene.
        Host.Frames(5, 0.25f);
        Assert.Equal("", Application.loadedLevelName);
        Host.Frames(1, 0.25f);
        Assert.Equal("MainMenuScene", Application.loadedLevelName);
    }

    [Fact]
    public void MainMenuPlayClicksOnPressAndAsksForTigerSelectionOnRelease()
    {
        audio = Host.HudCamera();
        var menu = Menu();
        Host.Frames(1);

        // The click sounds on press, and the scene changes only on release.
        Host.Press(menu.play);
        Assert.True(Host.Source(audio, "buttonClickSource").isPlaying);
        Assert.Equal("", Application.loadedLevelName);
        Host.Release();
        Assert.Equal("TigerSelection", Application.loadedLevelName);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void MainMenuSoundButtonTogglesMusicAndSprite()
    {
        // Set before the first frame so that Start sees sound off: the music stays silent and the
        // sprite reads musicoff.
        StaticVariables.soundsEnabled = false;
        audio = Host.HudCamera();
        var menu = Menu();
        var sprite = menu.sound.GetComponent<SpriteRenderer>();
        Host.Frames(1);
        var music = Host.Source(audio, "bgMusicAudioSource");
        Assert.Equal("musicoff", sprite.sprite.name);
        Assert.False(music.isPlaying);

        // A full click turns sound on, and the music and sprite follow. The next press still plays
        // the click, and only its release turns sound off again.
        Host.Click(menu.sound);
        Assert.True(StaticVariables.soundsEnabled);
        Assert.True(music.isPlaying);
        Assert.Equal("music", sprite.sprite.name);

        Host.Press(menu.sound);
        Assert.True(Host.Source(audio, "buttonClickSource").isPlaying);
        Host.Release();
        Assert.False(StaticVariables.soundsEnabled);
        Assert.False(music.isPlaying);
        Assert.Equal("musicoff", sprite.sprite.name);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void MainMenuRateMoreAppsAndLikePlayTheClick()
    {
        audio = Host.HudCamera();
        var menu = Menu();
        Host.Frames(1);
        var click = Host.Source(audio, "buttonClickSource");
        foreach (var button in new[] { menu.rateus, menu.moreapp, menu.fbLike })
        {
            // Stopped before each button so that isPlaying shows that button's own click.
            click.Stop();
            Host.Click(button);
            Assert.True(click.isPlaying, button.name);
        }
        // None of these buttons loads a scene.
        Assert.Equal("", Application.loadedLevelName);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void MainMenuScriptHidesLoadingOpensInstructionsAndStoreAndPlaysTiger()
    {
        audio = Host.HudCamera();
        var m = Host.Add<MainMenuScript>("MainMenu");
        m.loading = Host.Obj("loading");
        m.ins = Host.Obj("instructions");
        m.cross = Host.Obj("cross");
        var buttons = new[] { m.playButtonSound = Host.Obj("play"), m.rateUsButtonSound = Host.Obj("rate"), m.moreAppsButtonSound = Host.Obj("more") };
        Host.Frames(1);
        Assert.False(m.ins.activeSelf || m.cross.activeSelf);
        Assert.True(Host.Source(audio, "bgMusicAudioSource").isPlaying);
        // The loading object is still shown after 245 frames and hidden after 10 more.
        Host.Frames(245);
        Assert.True(m.loading.activeSelf);
        Host.Frames(10);
        Assert.False(m.loading.activeSelf);

        // The instructions open on release, hiding play, rate and more. Releasing the cross
        // restores all three.
        m.InsButton();
        m.InsButtonup();
        Assert.True(Host.Source(audio, "buttonClickSource").isPlaying);
        Assert.True(m.ins.activeSelf && m.cross.activeSelf);
        Assert.DoesNotContain(buttons, b => b.activeSelf);
        m.crossButtonup();
        Assert.False(m.ins.activeSelf || m.cross.activeSelf);
        Assert.All(buttons, b => Assert.True(b.activeSelf));

        // OpenURL only records the address in Application.openedURL, so the test checks fragments
        // of the store path.
        m.moreAppsButton();
        Assert.Contains("store/apps/developer", Application.openedURL);
        m.rateButton();
        Assert.Contains("store/apps/details?id=", Application.openedURL);
        // playButton shows loading, sets TigerID to 1 and loads the tiger scene.
        m.playButton();
        Assert.True(m.loading.activeSelf);
        Assert.Equal(1, StaticVariables.TigerID);
        Assert.Equal("tiger", Application.loadedLevelName);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void LevelPickerFirstRunUnlocksThreeAndLoadsAnUnlockedLevel()
    {
        Picker();
        Host.Frames(1);
        // With nothing saved, the first frame stores 3 unlocked levels.
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.True(Host.Source(audio, "bgMusicAudioSource").isPlaying);
        var loading = GameObject.Find("loading").GetComponent<SpriteRenderer>();

        // Button 2 (Tagging 1) is unlocked. Its release saves SelectedLevel 2, sets currentLevel,
        // shows the loading sprite and loads Level2.
        Host.Press(GameObject.Find("2"));
        Assert.True(Host.Source(audio, "buttonClickSource").isPlaying);
        Host.Release();
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.Equal(2, StaticVariables.currentLevel);
        Assert.True(loading.enabled);
        Assert.Equal("Level2", Application.loadedLevelName);
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(0, 3)]
    [InlineData(5, 5)]
    public void LevelPickerHidesUnlockedCoversAndALockedLevelLoadsNothing(int saved, int unlocked)
    {
        // A saved 0 is raised to the first-run 3, and a saved 5 is kept.
        PlayerPrefs.SetInt("UnlockedLevels", saved);
        var picker = Picker();
        Host.Frames(1);
        Assert.Equal(unlocked, PlayerPrefs.GetInt("UnlockedLevels"));
        // GameObject.Find sees only active objects, so a cover counts as gone whether it was
        // hidden or destroyed. Covers above the unlocked count must remain.
        for (int i = 1; i <= 9; i++)
            Assert.Equal(i > unlocked, GameObject.Find("lock" + i) != null);

        // The first locked button does nothing: no scene, no SelectedLevel and loading still off.
        Host.Click(GameObject.Find((unlocked + 1).ToString()));
        Assert.Equal("", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.False(GameObject.Find("loading").GetComponent<SpriteRenderer>().enabled);
        Host.Click(picker.Back);
        Assert.Equal("TigerSelection", Application.loadedLevelName);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void LockedLevelDialogOkClicksAndCloses()
    {
        var sounds = HudAudioScript();
        var dialog = Host.Obj("LockedDialog");
        var l = Host.Add<LevelSelctionClickListener>("LevelSelection");
        l.lockeddialog = dialog;
        l.OK = Host.Button("OK", 0, -2, dialog.transform);
        l.back = Host.Button("back", -6, -4);
        Host.Frames(1);
        Assert.True(Host.Source(sounds, "bgMusicAudioSource").isPlaying);
        var ok = l.OK.GetComponent<DialogButton>();
        // While disabled, OK ignores the click and the dialog stays open.
        ok.SetDisable(true);
        Host.Click(l.OK);
        Assert.True(dialog.activeSelf);
        ok.SetDisable(false);

        // Enabled again, a press plays the click and the release closes the dialog.
        Host.Press(l.OK);
        Assert.True(Host.Source(sounds, "buttonClickSource").isPlaying);
        Assert.True(dialog.activeSelf);
        Host.Release();
        Assert.False(dialog.activeSelf);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void LevelHudCountsTurnsCamerasAndPauses()
    {
        var m = Level();
        var radar = m.Player.GetComponent<RadarSystem>();
        Host.Frames(1);
        Assert.True(m.Controls.activeSelf && m.PauseButton.activeSelf && radar.enabled);
        Assert.True(Host.Source(audio, "bgMusicAudioSource").isPlaying);
        // From TargetTime 60 the frames bring the clock to 00:58, and the kill counter shows the
        // StaticVariables count.
        StaticVariables.NoofAnimalsDied = 1;
        Host.Frames(50);
        Assert.Equal("00:58", m.TimeText.text);
        Assert.Equal("1", m.NoDeerDied.text);

        // Turn swings the pivot to 90 degrees, and view swaps the main camera for the face camera.
        Host.Click(m.changeCameraToFace);
        Assert.Equal(90, m.pivot.transform.eulerAngles.y, 1);
        Host.Click(m.changeCameraView);
        Assert.False(m.mainCamera.enabled);
        Assert.True(m.faceCamera.enabled);

        // Pause stops time and shows the panel at once. The HUD, buttons, bars and radar go off on
        // the next frame, which Engine still runs at timeScale 0.
        Host.Click(m.PauseButton);
        Assert.Equal(0, Time.timeScale);
        Assert.True(m.PauseObject.activeSelf);
        Host.Frames(1);
        Assert.False(m.Controls.activeSelf || m.PauseButton.activeSelf || m.AttackButton.activeSelf || m.Bars.activeSelf || radar.enabled);
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(8, 8, 9)]
    [InlineData(9, 9, 9)]
    [InlineData(1, 6, 6)]
    public void LevelWinUnlocksTheNextLevelThenShowsSuccessAfterTheAttackClip(int selected, int saved, int unlocked)
    {
        // Rows: level 8 with 8 saved unlocks 9; level 9 stays at 9, the last; level 1 with 6 saved
        // keeps 6, so the count is never lowered.
        PlayerPrefs.SetInt("SelectedLevel", selected);
        PlayerPrefs.SetInt("UnlockedLevels", saved);
        var m = Level();
        Host.Frames(1);
        // Reaching DeerDied (3) wins on the next frame, which also saves the unlock.
        StaticVariables.NoofAnimalsDied = 3;
        Host.Frames(1);
        Assert.Equal(unlocked, PlayerPrefs.GetInt("UnlockedLevels"));
        var clock = m.TimeText.text;
        // The clock freezes, and the success panel waits for the attack clip: it is absent after
        // 40 frames and present after 15 more, with LevelSuccess playing and the music stopped.
        Host.Frames(40);
        Assert.False(m.ObjSuccess.activeSelf);
        Assert.Equal(clock, m.TimeText.text);
        Host.Frames(15);
        Assert.True(m.ObjSuccess.activeSelf);
        Assert.True(GameObject.Find("LevelSuccess").GetComponent<AudioSource>().isPlaying);
        Assert.False(Host.Source(audio, "bgMusicAudioSource").isPlaying);
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LevelLostByTimeOutOrNoHealthShowsFailAfterThreeSecondsAndStopsTime(bool timeOut)
    {
        // A 1 s clock runs out within the 55 frames. Otherwise health is zeroed and the level is
        // lost at once.
        var m = Level(timeOut ? 1 : 60);
        Host.Frames(1);
        if (timeOut) Host.Frames(55);
        else StaticVariables.mHealth = 0;
        Host.Frames(1);
        // Only the health loss plays die and tigerDeathSource. Both paths play LevelFailSource,
        // and a time-out shows 00:00.
        Assert.Equal(!timeOut, m.Player.GetComponent<Animation>().IsPlaying("die"));
        Assert.Equal(!timeOut, Host.Source(audio, "tigerDeathSource").isPlaying);
        Assert.True(Host.Source(audio, "LevelFailSource").isPlaying);
        if (timeOut) Assert.Equal("00:00", m.TimeText.text);

        // After 125 more frames the fail panel is still hidden and time runs. Within 30 more it
        // shows and time stops.
        Host.Frames(125);
        Assert.False(m.ObjFail.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Host.Frames(30);
        Assert.True(m.ObjFail.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameObject.Find("LevelFail").GetComponent<AudioSource>().isPlaying);
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(125.7f, "02:05")]
    [InlineData(600f, "10:00")]
    [InlineData(9.99f, "00:09")]
    public void LevelClockShowsMinutesAndSeconds(float time, string text)
    {
        var m = Level(time);
        // A zero-length frame shows the starting time unchanged.
        Host.Frames(1, 0);
        Assert.Equal(text, m.TimeText.text);
    }

    [Fact]
    public void PauseMenuResumesClosesLevelUpRestartsAndGoesToTheMainMenu()
    {
        // Loading outside a frame clears the scene at once, so Level4 is the loaded name before
        // the scene is built. Restart must reload that name.
        Application.LoadLevel("Level4");
        var m = Level();
        var pause = PauseMenu(m);
        Host.Frames(1);
        Host.Click(m.PauseButton);
        Host.Frames(1);

        // Resume's down handler plays the click, hides the panel and restores time. The controls
        // return only on release, which also clears game_Pause, set true here to prove it.
        pause.resumeClickListener();
        Assert.True(Host.Source(audio, "buttonClickSource").isPlaying);
        Assert.False(m.PauseObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(m.Controls.activeSelf);
        StaticVariables.game_Pause = true;
        pause.resumeUpClickListener();
        Assert.True(m.Controls.activeSelf);
        Assert.False(StaticVariables.game_Pause);

        pause.levelup.SetActive(true);
        m.Controls.SetActive(false);
        Time.timeScale = 0;
        // Level up from a stopped game closes its panel, shows the controls and sets time back to
        // 1.
        pause.levelupClickListener();
        Assert.False(pause.levelup.activeSelf);
        Assert.True(m.Controls.activeSelf);
        Assert.Equal(1, Time.timeScale);

        StaticVariables.score = 50;
        // Restart reloads Level4. Outside a frame that empties the scene at once, so Main is gone,
        // and the score is zeroed.
        pause.restartClickListener();
        pause.restartUpClickListener();
        Assert.Equal("Level4", Application.loadedLevelName);
        Assert.Null(GameObject.Find("Main"));
        Assert.Equal(0, StaticVariables.score);

        // A fresh level and pause menu for the main-menu button: click on down, MainMenuScene on
        // up.
        pause = PauseMenu(Level());
        Host.Frames(1);
        pause.MainMenuClickListener();
        Assert.True(Host.Source(audio, "buttonClickSource").isPlaying);
        pause.MainMenuUpClickListener();
        Assert.Equal("MainMenuScene", Application.loadedLevelName);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ObjectiveOkClosesTheDialogAndBringsBackTheControls()
    {
        var m = Level();
        m.Objective.SetActive(true);
        var dialog = m.Objective.AddComponent<ObjectiveDialogButtons>();
        dialog.OK = Host.Button("OK", 0, -2, m.Objective.transform);
        dialog.Controls = m.Controls;
        dialog.objectiveDialog = m.Objective;
        dialog.pauseButton = m.PauseButton;
        // While the objective shows, ten frames keep the controls and pause hidden and the clock
        // at 60.
        Host.Frames(10);
        Assert.False(m.Controls.activeSelf || m.PauseButton.activeSelf);
        Assert.Equal(60, m.TargetTime);

        // A press clicks, and the release closes the dialog and restores the controls and pause.
        // From the next frame the clock counts down.
        Host.Press(dialog.OK);
        Assert.True(Host.Source(audio, "buttonClickSource").isPlaying);
        Host.Release();
        Assert.False(m.Objective.activeSelf);
        Assert.True(m.Controls.activeSelf && m.PauseButton.activeSelf);
        Host.Frames(1);
        Assert.True(m.TargetTime < 60);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void RateUsNotNowCountsAndRateSavesAlreadyRated()
    {
        Host.HudCamera();
        // This dialog plays a source named btnClickSound rather than the HUD's click.
        var click = Host.Add<AudioSource>("btnClickSound");
        click.clip = Host.Sound();
        var dialog = Host.Obj("RateUs");
        var r = dialog.AddComponent<RateUsMenuButtons>();
        r.RateUs = dialog;
        r.NotNow = Host.Button("NotNow", -2, 0, dialog.transform);
        r.Rate = Host.Button("Rate", 2, 0, dialog.transform);
        // rateDialog starts at 1. Not now raises it to 2 and closes the dialog; Rate saves
        // AlreadyRated = 1 and closes it.
        PlayerPrefs.SetInt("rateDialog", 1);
        Host.Frames(1);

        Host.Press(r.NotNow);
        Assert.True(click.isPlaying);
        Host.Release();
        Assert.Equal(2, PlayerPrefs.GetInt("rateDialog"));
        Assert.False(dialog.activeSelf);

        dialog.SetActive(true);
        click.Stop();
        Host.Press(r.Rate);
        Assert.True(click.isPlaying);
        Host.Release();
        Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
        Assert.False(dialog.activeSelf);
        Assert.Empty(Engine.errors);
    }

    /// <summary>The HudCamera with one of the two sound scripts, its playMusic, its click and its codes.</summary>
    static (MonoBehaviour sounds, Action<int> play, Action click, (int code, string source, bool guarded)[] codes) Sounds(bool listener)
    {
        // Each branch binds two methods of one script as delegates, so the theories below run the
        // same steps on either script.
        if (listener)
        {
            var a = Host.HudCamera();
            return (a, a.playMusic, a.playButtonClickSound, ListenerCodes);
        }
        var b = HudAudioScript();
        return (b, b.playMusic, b.playButtonClickSound, ScriptCodes);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SoundScriptPlaysEachCodeAndTheClick(bool listener)
    {
        var (sounds, play, click, codes) = Sounds(listener);
        Host.Frames(1);
        // Each source is stopped after its check so the next code starts from silence. Some codes
        // share a source, such as 0 and 111 on tigerAttackSource.
        foreach (var (code, source, _) in codes)
        {
            var s = Host.Source(sounds, source);
            play(code);
            Assert.True(s.isPlaying, code.ToString());
            s.Stop();
        }
        click();
        Assert.True(Host.Source(sounds, "buttonClickSource").isPlaying);
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void GuardedSoundCodesDoNotRestartAPlayingClip(bool listener)
    {
        var (sounds, play, _, codes) = Sounds(listener);
        Host.Frames(1);
        // Code 100 is left out. Each source is made non-looping, played, played again 25 frames
        // later and checked 35 frames after that. A guarded code ignored the second call, so its
        // clip from the first call has ended; an unguarded one restarted and still plays.
        foreach (var (code, source, guarded) in codes.Where(c => c.code != 100))
        {
            var s = Host.Source(sounds, source);
            s.loop = false;
            play(code);
            Host.Frames(25);
            play(code);
            Host.Frames(35);
            Assert.True(guarded != s.isPlaying, code.ToString());
            s.Stop();
        }
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SoundsOffPlayNothingButMinusTwoStopsTheMusicAndMinusHundredTheLoop(bool listener)
    {
        var (sounds, play, click, codes) = Sounds(listener);
        Host.Frames(1);
        // The music and the code 100 loop start while sound is on. With sound off, every other
        // code and the click play nothing, -100 stops the runningLion loop, and the music plays on
        // until -2 stops it.
        play(-1);
        play(100);
        StaticVariables.soundsEnabled = false;
        foreach (var (code, _, _) in codes.Skip(1)) play(code);
        play(-100);
        click();
        Assert.DoesNotContain(codes.Skip(1).Select(c => c.source).Append("buttonClickSource"), n => Host.Source(sounds, n).isPlaying);
        var music = Host.Source(sounds, "bgMusicAudioSource");
        Assert.True(music.isPlaying);
        play(-2);
        Assert.False(music.isPlaying);
        Assert.Empty(Engine.errors);
    }
}
