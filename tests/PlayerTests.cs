/*
 * Drives the game's player, HUD, camera and helper scripts through a simulated engine. Each test
 * builds the objects a scene would hold and sets touches, mouse, keys or time through Input,
 * Screen and Application. It then advances frames with Host.Frames and asserts positions, playing
 * clips, slider values, time scale and audio sources. Helpers place the stick, build touches
 * relative to its rest point, make a player whose Animation holds named clips, and measure one
 * frame of movement. Most tests end by checking that Engine.errors is empty, so a script that logs
 * an error fails even when its behaviour looks right.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so Host.Reset runs before each one and a test
    /// relies on the state it restores rather than on what an earlier test left behind.
    /// </summary>
    public PlayerTests() => Host.Reset();

    // The stick rests at 0.15, 0.3 of the screen (144, 192 px at 960x640) over a 128 px GUITexture.
    static T Stick<T>() where T : MonoBehaviour, new()
    {
        var go = Host.Obj("JoyStick");
        go.transform.position = new Vector3(0.15f, 0.3f, 0);
        // The inset centres the 128 px texture on the stick's position, so touches a few
        // hundredths of the screen from the rest point land on it.
        go.AddComponent<GUITexture>().pixelInset = new Rect(-64, -64, 128, 128);
        return go.AddComponent<T>();
    }

    /// <summary>A touch this far (screen fractions) from the stick's rest point.</summary>
    static Touch At(float dx, float dy, int id = 0, TouchPhase phase = TouchPhase.Moved) =>
        new Touch { position = new Vector2((0.15f + dx) * Screen.width, (0.3f + dy) * Screen.height), fingerId = id, phase = phase };

    /// <summary>
    /// Replaces the whole touch list, so a finger left out of the next call is gone; the tests use
    /// that to lift one finger while another stays.
    /// </summary>
    static void Touches(params Touch[] touches) => Input.touches = touches;

    /// <summary>
    /// Reuses At so mouse and touch share the same offsets; at 960x640, Mouse(0.05, 0) puts the
    /// cursor at (192, 192), 48 px right of the rest point.
    /// </summary>
    static void Mouse(float dx, float dy) => Input.mousePosition = At(dx, dy).position;

    static GameObject Player(params string[] clips)
    {
        var p = Host.Obj("Player");
        // The CharacterController is the component whose center.y the jump test reads.
        p.AddComponent<CharacterController>();
        Host.Clips(p, 1, clips);
        return p;
    }

    static Slider Energy(float value)
    {
        // The object name matters: DragRunLift and the Mouse1 test never hand this slider to the
        // stick, yet they assert that its value drops.
        var s = Host.Add<Slider>("Slider_Energy");
        s.value = value;
        return s;
    }

    static float Step()
    {
        // Looks the player up by name each time, so in the five-model test it measures whichever
        // object named Player Find returns; that test first checks that only the chosen model is
        // active.
        var before = GameObject.Find("Player").transform.position;
        Host.Frames(1);
        return (GameObject.Find("Player").transform.position - before).magnitude;
    }

    // A second finger drags forward and right, the first lifts: walk and turn; hold run: energy drains;
    // release or empty energy walks; the stick's finger lifts while another stays: idle.
    // wire hands the stick its player and run button.
    static void DragRunLift<T>(Action<T, Transform, GameObject> wire, string idle, string walk, string runClip)
        where T : MonoBehaviour, new()
    {
        // The HUD camera carries the audio sources; runningLion is looked up on it to check that
        // the run sound starts and stops.
        var audio = Host.HudCamera();
        // 0.2 energy is enough for the one-frame run but runs out within the 100 frames the button
        // is held later, which turns the run back into a walk.
        var energy = Energy(0.2f);
        var player = Player(idle + "!", walk + "!", runClip + "!");
        var stick = Stick<T>();
        var runButton = Host.Button("run", 3, -3);
        wire(stick, player.transform, runButton);
        var anim = player.GetComponent<Animation>();
        var rest = stick.transform.position;
        // One frame with no input runs the scripts' first update before any finger arrives.
        Host.Frames(1);
        // Finger 0 lands far from the stick and finger 1 near it, then finger 0 lifts, so the
        // stick must follow finger 1 by id rather than the first touch in the list. At 960x640,
        // finger 1 sits at (182.4, 211.2), 38.4 px right of and 19.2 px above the rest point.
        Touches(At(0.6f, 0.4f), At(0.04f, 0.03f, 1));
        Host.Frames(1);
        Touches(At(0.04f, 0.03f, 1));
        // After about ten frames of walking the player has moved about 0.1 along z, roughly 0.01
        // per frame, and turned about 4 degrees toward the right-hand drag.
        Host.Frames(9);
        Assert.True(anim.IsPlaying(walk));
        Assert.InRange(player.transform.position.z, 0.09f, 0.11f);
        Assert.InRange(player.transform.eulerAngles.y, 3.5f, 4.5f);
        // The stick's transform follows the finger while held; the end of the scenario checks that
        // it snaps back to rest.
        Assert.NotEqual(rest.x, stick.transform.position.x);
        // One frame with the run button held must cover 30 to 45 times the walk step, drain energy
        // and start the running sound.
        Host.Press(runButton);
        float full = energy.value;
        Assert.InRange(Step(), 0.3f, 0.45f);
        Assert.True(anim.IsPlaying(runClip));
        Assert.True(energy.value < full);
        Assert.True(Host.Source(audio, "runningLion").isPlaying);
        // After release the step falls back to the walking 0.01.
        Host.Release();
        Assert.InRange(Step(), 0.009f, 0.011f);
        Assert.True(anim.IsPlaying(walk));
        Host.Press(runButton);
        // A hundred frames of held run empty the 0.2 energy, so the clip returns to walk while the
        // button is still pressed.
        Host.Frames(100);
        Assert.True(anim.IsPlaying(walk));
        Host.Release();
        // A new finger 2 replaces the list, so the stick's finger 1 has lifted while another
        // finger stays on screen; that alone must idle the player, recentre the stick and stop the
        // run sound.
        Touches(At(0.6f, 0.4f, 2));
        Host.Frames(1);
        Assert.True(anim.IsPlaying(idle));
        Assert.Equal(rest.x, stick.transform.position.x);
        Assert.False(Host.Source(audio, "runningLion").isPlaying);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void PlayerJoyStickTouchDragWalksRunButtonRunsUntilEnergyEndsAndLiftIdles() =>
        DragRunLift<PlayerJoyStick>((stick, player, run) => (stick.player, stick.runButton) = (player, run), "idle", "walk", "run");

    /// <summary>
    /// The same scenario, with the Lion_ clip names this stick plays.
    /// </summary>
    [Fact]
    public void CyvozaTouchDragWalksRunButtonRunsUntilEnergyEndsAndLiftIdles() =>
        DragRunLift<cyvozarunonlyjoy>((stick, player, run) => (stick.player, stick.runButton) = (player, run), "Lion_Idle", "Lion_Walk", "Lion_Run");

    [Fact]
    public void PlayerJoyStickMouseDragWalksFarDragRunsAndReleaseIdles()
    {
        var audio = Host.HudCamera();
        var player = Player("Lion_Idle!", "Lion_Run!");
        var anim = player.GetComponent<Animation>();
        var stick = Stick<PlayerJoyStickMouse>();
        stick.player = player.transform;
        stick.maxJoyDelta = 0.1f; // the reach a scene gives it: at 0.05 no drag gets past the 0.07 run mark
        Host.Frames(1);
        // A 0.05 drag is half the 0.1 reach: over ten frames the player runs with the clip at
        // speed 1 and turns about 5 degrees.
        Mouse(0.05f, 0);
        Input.mouseButton = true;
        Host.Frames(10);
        Assert.True(anim.IsPlaying("Lion_Run"));
        Assert.Equal(1, anim["Lion_Run"].speed);
        Assert.InRange(player.transform.position.z, 0.09f, 0.11f);
        Assert.InRange(player.transform.eulerAngles.y, 4.5f, 5.5f);
        // At 0.09, past the 0.07 run mark, the run clip speeds up to 5 and each frame moves about
        // 0.03, three walk steps.
        Mouse(0.09f, 0);
        Assert.InRange(Step(), 0.025f, 0.035f);
        Assert.Equal(5, anim["Lion_Run"].speed);
        Assert.True(Host.Source(audio, "runningLion").isPlaying);
        // Dropping back below the mark restores clip speed 1 on the next frame.
        Mouse(0.05f, 0);
        Host.Frames(1);
        Assert.Equal(1, anim["Lion_Run"].speed);
        // Releasing the button idles the player, returns the stick to its 0.15 rest x and stops
        // the running sound.
        Input.mouseButton = false;
        Host.Frames(1);
        Assert.True(anim.IsPlaying("Lion_Idle"));
        Assert.Equal(0.15f, stick.transform.position.x);
        Assert.False(Host.Source(audio, "runningLion").isPlaying);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void PlayerJoyStickMouseOnAPhoneFollowsTheFingerThatGrabbedIt()
    {
        // With the platform set to Android, a touch alone grabs the stick and no mouse button is
        // set.
        Application.platform = RuntimePlatform.Android;
        Host.HudCamera();
        var player = Player("Lion_Idle!", "Lion_Run!");
        var stick = Stick<PlayerJoyStickMouse>();
        stick.player = player.transform;
        Host.Frames(1);
        Touches(At(0.05f, 0, 3, TouchPhase.Began));
        Host.Frames(5);
        Assert.True(stick.isJoyStickTouched);
        Assert.True(player.transform.position.z > 0.04f);
        // Finger 4 ends far away while the mouse position jumps to it, yet the stick keeps
        // following finger 3, so isJoyStickTouched stays true.
        Touches(At(0.05f, 0, 3), At(0.6f, 0.4f, 4, TouchPhase.Ended));
        Mouse(0.6f, 0.4f); // the engine's mouse position follows the other finger
        Host.Frames(1);
        Assert.True(stick.isJoyStickTouched);
        // Only the end of finger 3 releases the stick, idling the player and recentring the stick.
        Touches(At(0.05f, 0, 3, TouchPhase.Ended));
        Host.Frames(1);
        Assert.False(stick.isJoyStickTouched);
        Assert.True(player.GetComponent<Animation>().IsPlaying("Lion_Idle"));
        Assert.Equal(0.15f, stick.transform.position.x);
    }

    [Fact]
    public void PlayerJoyStickMouse1DragWalksZRunsUntilEnergyEndsAndReleaseIdles()
    {
        var audio = Host.HudCamera();
        // 0.1 energy runs out within the 40 frames of z-run that follow.
        var energy = Energy(0.1f);
        var player = Player("idle!", "walk!", "run!");
        var anim = player.GetComponent<Animation>();
        var stick = Stick<PlayerJoyStickMouse1>();
        stick.player = player.transform;
        Host.Frames(1);
        // A 0.04, 0.03 drag walks about 0.01 per frame, so ten frames reach about 0.1 along z.
        Mouse(0.04f, 0.03f);
        Input.mouseButton = true;
        Host.Frames(10);
        Assert.InRange(player.transform.position.z, 0.09f, 0.11f);
        // Holding z while the mouse is down runs: about 0.53 per frame, with the run clip at speed
        // 2 and the running sound on.
        Input.keys.Add("z");
        Host.Frames(1);
        Assert.InRange(Step(), 0.5f, 0.56f);
        Assert.True(anim.IsPlaying("run"));
        Assert.Equal(2, anim["run"].speed);
        Assert.True(energy.value < 0.16f);
        Assert.True(Host.Source(audio, "runningLion").isPlaying);
        // Forty more frames use up the energy, which clears isrunning and drops the step back to
        // 0.01 even though z is still held.
        Host.Frames(40);
        Assert.False(stick.isrunning);
        Assert.InRange(Step(), 0.009f, 0.011f);
        Input.mouseButton = false;
        Host.Frames(1);
        Assert.True(anim.IsPlaying("idle"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void JoystickPicksOneOfFiveModelsWalksZRunsAndJumps()
    {
        Host.Obj("HudCamera").AddComponent<AudioScript>();
        var models = Enumerable.Range(0, 5).Select(i => Player("idle!", "walk!", "run!", "run2!", "Jump")).ToArray();
        var stick = Stick<joystick>();
        // pl and player are parallel arrays over the same five models, indexed by the static
        // joystick.a.
        stick.pl = models;
        stick.player = models.Select(m => m.transform).ToArray();
        stick.slider = Energy(0.1f);
        Host.Frames(1);
        // joystick.a is static, so the test reads the choice after the first frame and checks that
        // only that model was left active.
        var model = models[joystick.a];
        Assert.Equal(new[] { model }, models.Where(m => m.activeSelf));
        var anim = model.GetComponent<Animation>();
        Touches(At(0.6f, 0.4f), At(0.04f, 0.03f, 1));
        Host.Frames(1);
        Touches(At(0.04f, 0.03f, 1));
        // Walking moves about 0.03 per frame here; holding z runs at about 0.09 per frame and
        // starts draining the 0.1 slider.
        Host.Frames(4);
        Assert.True(anim.IsPlaying("walk"));
        Assert.InRange(Step(), 0.025f, 0.035f);
        Input.keys.Add("z");
        Host.Frames(2);
        Assert.InRange(Step(), 0.085f, 0.095f);
        Assert.True(stick.slider.value < 0.12f);
        // After 60 more frames the energy is gone and the step is back at the walking 0.03 with z
        // still held.
        Host.Frames(60);
        Assert.InRange(Step(), 0.025f, 0.035f);
        // Swapping the list for finger 2 lifts the stick's finger 1, which idles the model and
        // clears the static isJoyStickTouched.
        Touches(At(0.6f, 0.4f, 2));
        Host.Frames(1);
        Assert.True(anim.IsPlaying("idle"));
        Assert.False(joystick.isJoyStickTouched);
        // The jump listener is called directly; the controller's centre rises to 2 at once and is
        // back at 1 after 55 frames.
        stick.JumpButtonClickListener();
        Assert.True(anim.IsPlaying("Jump"));
        Assert.Equal(2, model.GetComponent<CharacterController>().center.y);
        Host.Frames(55);
        Assert.Equal(1, model.GetComponent<CharacterController>().center.y);
        Assert.Empty(Engine.errors);
    }

    /// <summary>
    /// Builds a cat whose ClickListeners clips carry the same names as the clips on its Animation,
    /// then runs one frame so each test starts after the first update.
    /// </summary>
    static ClickListeners Cat()
    {
        var cat = Player("attack", "eat", "run!", "sneak!", "walk!", "idle!", "roar");
        cat.AddComponent<AudioSource>();
        var c = cat.AddComponent<ClickListeners>();
        AnimationClip Clip(string name) => new AnimationClip { name = name };
        (c.AttackAnim, c.EatAnim, c.RunAnim, c.SneekAnim) = (Clip("attack"), Clip("eat"), Clip("run"), Clip("sneak"));
        (c.WalkAnim, c.IdleAnim, c.RoarAnim) = (Clip("walk"), Clip("idle"), Clip("roar"));
        Host.Frames(1);
        return c;
    }

    /// <summary>
    /// Each mode lasts only while its key is held: removing the key clears the flag on the next
    /// frame.
    /// </summary>
    [Fact]
    public void ClickListenersSpaceHoldsSneakModeAndZHoldsRunMode()
    {
        var c = Cat();
        Input.keys.Add("space");
        Host.Frames(1);
        Assert.True(c.SneekMode_bool);
        Input.keys.Remove("space");
        Host.Frames(1);
        Assert.False(c.SneekMode_bool);
        Input.keys.Add("z");
        Host.Frames(1);
        Assert.True(c.RunMode_bool);
        Input.keys.Remove("z");
        Host.Frames(1);
        Assert.False(c.RunMode_bool);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ClickListenersKeepRunModeThroughAttackAndEatRoarOnlyFromIdle()
    {
        var c = Cat();
        var anim = c.GetComponent<Animation>();
        // While attack or eat plays, z must not switch run mode on and RunIdleAnim must not cut
        // the busy clip; keys are cleared and a frame is run before the next clip.
        foreach (var busy in new[] { "attack", "eat" })
        {
            anim.Play(busy);
            Input.keys.Add("z");
            Host.Frames(1);
            Assert.False(c.RunMode_bool);
            c.RunIdleAnim();
            Assert.True(anim.IsPlaying(busy));
            Input.keys.Clear();
            Host.Frames(1);
        }
        // Eat, played last, is the clip still reported as playing.
        Assert.True(c.IsEatAnimPlaying() && !c.IsAttackAnimPlaying());
        // RunWalkAnim picks its clip from the index: 0 sneak, 1 run, 2 walk.
        foreach (var (n, clip) in new[] { (0, "sneak"), (1, "run"), (2, "walk") })
        {
            c.RunWalkAnim(n);
            Assert.True(anim.IsPlaying(clip));
        }
        // Roar is refused while walking and plays only once RunIdleAnim has put the cat in idle;
        // the null argument is accepted both times.
        c.RoarButtonClickListener(null);
        Assert.True(anim.IsPlaying("walk"));
        c.RunIdleAnim();
        Assert.True(anim.IsPlaying("idle"));
        c.RoarButtonClickListener(null);
        Assert.True(anim.IsPlaying("roar"));
    }

    // The tiger's HUD: health and eat sliders, the attack button and the panels it switches.
    static AttackButtonScript TigerHud(out AudioListenerScript audio)
    {
        // Every GameObject field is filled with a named object, so the tests can check which ones
        // the listeners show and hide.
        audio = Host.HudCamera();
        var s = Host.Add<AttackButtonScript>("AttackHud");
        s.Player = Player("idle!", "Take 001");
        s.slider = Host.Add<Slider>("Slider");
        s.slider2 = Host.Add<Slider>("Slider_eat");
        s.AttackButton = Host.Button("attackbutton", 5, -3);
        (s.eatbutton, s.sliderhidden, s.pauseobj) = (Host.Obj("eat"), Host.Obj("eatbar"), Host.Obj("pause"));
        (s.SideCamera, s.MainCamera, s.Controls) = (Host.Obj("SideCamera"), Host.Obj("MainCam"), Host.Obj("Controls"));
        (s.runbut, s.Skip) = (Host.Obj("run"), Host.Obj("skip"));
        Host.Frames(1);
        return s;
    }

    [Fact]
    public void TigerAttackButtonClickSoundsPlaysTake001ThenIdle()
    {
        var hud = TigerHud(out var audio);
        var anim = hud.Player.GetComponent<Animation>();
        // Pressing plays only the tiger attack sound; the small attack sound, the Take 001 clip
        // and the side camera come on release.
        Host.Press(hud.AttackButton);
        Assert.True(Host.Source(audio, "tigerAttackSource").isPlaying);
        Assert.False(anim.IsPlaying("Take 001"));
        Host.Release();
        Assert.True(Host.Source(audio, "smallAttackSource").isPlaying);
        Assert.True(anim.IsPlaying("Take 001"));
        Assert.True(hud.SideCamera.activeSelf);
        // 55 frames later the clip is back to idle and the side camera is off again.
        Host.Frames(55);
        Assert.True(anim.IsPlaying("idle"));
        Assert.False(hud.SideCamera.activeSelf);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TigerEatFillsTheMeterTo074RestoresHealthAndHidesTheEatButton()
    {
        var hud = TigerHud(out _);
        hud.slider.value = 0.5f;
        // Holding eat raises the eat meter by 0.01 per frame: 40 frames give 0.4.
        hud.EatClickListener();
        Host.Frames(40);
        Assert.InRange(hud.slider2.value, 0.395f, 0.405f);
        // Letting go drains it by 0.05 per frame: three frames take 0.4 down to 0.25.
        hud.EatUpClickListener();
        Host.Frames(3);
        Assert.InRange(hud.slider2.value, 0.245f, 0.255f);
        // Held long enough, the meal completes: health goes from 0.5 to 0.8, the eat button and
        // its bar hide, and the meter resets to 0.
        hud.EatClickListener();
        Host.Frames(60);
        Assert.Equal(0.8f, hud.slider.value, 3);
        Assert.False(hud.eatbutton.activeSelf);
        Assert.False(hud.sliderhidden.activeSelf);
        Assert.Equal(0, hud.slider2.value);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TigerPauseStopsTimeSkipEndsTheCutSceneSpaceAttacksInSlowMotion()
    {
        var hud = TigerHud(out var audio);
        Assert.False(hud.pauseobj.activeSelf);
        // Pausing takes a press and a release: the click sound on press, then time scale 0 and the
        // pause panel on release.
        hud.PauseClickListener();
        Assert.True(Host.Source(audio, "buttonClickSource").isPlaying);
        hud.PauseUpClickListener();
        Assert.Equal(0, Time.timeScale);
        Assert.True(hud.pauseobj.activeSelf);
        // These are switched off by hand so the skip can be seen turning them back on.
        foreach (var o in new[] { hud.MainCamera, hud.Controls, hud.runbut, hud.AttackButton }) o.SetActive(false);
        hud.SkipUpClickListener();
        Assert.Equal(1, Time.timeScale);
        Assert.False(hud.Skip.activeSelf || hud.SideCamera.activeSelf);
        Assert.True(hud.MainCamera.activeSelf && hud.Controls.activeSelf && hud.runbut.activeSelf && hud.AttackButton.activeSelf);
        // Space attacks in slow motion: Take 001 plays, StaticVariables.TigerAttack is set and
        // time scale drops to 0.5.
        Input.keys.Add("space");
        Host.Frames(1);
        Assert.True(hud.Player.GetComponent<Animation>().IsPlaying("Take 001"));
        Assert.True(StaticVariables.TigerAttack);
        Assert.Equal(0.5f, Time.timeScale);
        Input.keys.Clear();
        // The slow motion lasts past 90 frames but not past 110; then time returns to 1 and the
        // clip to idle.
        Host.Frames(90);
        Assert.Equal(0.5f, Time.timeScale);
        Host.Frames(20);
        Assert.Equal(1, Time.timeScale);
        Assert.True(hud.Player.GetComponent<Animation>().IsPlaying("idle"));
        Assert.Empty(Engine.errors);
    }

    // The lion's HUD in a level; its attack button is also the "attack" object it parks.
    static attackbuttonscriptlion LionHud(string level, out AudioListenerScript audio)
    {
        // The level is loaded before the HUD is built, so the script sees the scene name from its
        // first frame, which the level theory depends on.
        Application.LoadLevel(level);
        audio = Host.HudCamera();
        var s = Host.Add<attackbuttonscriptlion>("AttackHud");
        s.Player = Player("Lion_Idle!", "Lion_Eat", "Lion_Attack_Start", "attackNail", "attack");
        s.slider = Host.Add<Slider>("Slider");
        s.slider2 = Host.Add<Slider>("Slider_eat");
        // One object serves as both AttackButton and attack, so parking attack moves the button
        // the tests click.
        s.AttackButton = s.attack = Host.Button("attackbutton");
        (s.eatbutton, s.Skip) = (Host.Button("eat", -3, 0), Host.Button("skip", 3, 3));
        (s.sliderhidden, s.pauseobj) = (Host.Obj("eatbar"), Host.Obj("pause"));
        (s.SideCamera, s.MainCamera, s.Controls) = (Host.Obj("SideCamera"), Host.Obj("MainCam"), Host.Obj("Controls"));
        Host.Frames(1);
        return s;
    }

    [Fact]
    public void LionAttackButtonClawsInLevel2AndHoldingEatFillsTheMeter()
    {
        var hud = LionHud("Level2", out var audio);
        var anim = hud.Player.GetComponent<Animation>();
        // In Level2 a single click plays both attack sounds and the attackNail claw.
        Host.Click(hud.AttackButton);
        Assert.True(Host.Source(audio, "tigerAttackSource").isPlaying);
        Assert.True(Host.Source(audio, "smallAttackSource").isPlaying);
        Assert.True(anim.IsPlaying("attackNail"));
        // Holding eat plays Lion_Eat and fills the meter; released after 29 more frames it reads
        // 0.3, then two frames drain it to 0.2, 0.05 each.
        Host.Press(hud.eatbutton);
        Assert.True(anim.IsPlaying("Lion_Eat"));
        Host.Frames(29);
        Host.Release();
        Assert.InRange(hud.slider2.value, 0.295f, 0.305f);
        Host.Frames(2);
        Assert.InRange(hud.slider2.value, 0.195f, 0.205f);
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData("Level4", "attackNail", "attackNail")]
    [InlineData("Level1", "Lion_Attack_Start", "attack")]
    public void LionAttackDependsOnTheLevelScene(string level, string buttonClip, string spaceClip)
    {
        var hud = LionHud(level, out _);
        var anim = hud.Player.GetComponent<Animation>();
        Host.Click(hud.AttackButton);
        Assert.True(anim.IsPlaying(buttonClip));
        // Only the Level1 case, whose button clip is Lion_Attack_Start, sets
        // StaticVariables.TigerAttack; Level4 leaves it false.
        Assert.Equal(buttonClip == "Lion_Attack_Start", StaticVariables.TigerAttack);
        Host.Frames(55);
        // The Level1 button attack has returned to Lion_Idle after 55 frames.
        if (StaticVariables.TigerAttack) Assert.True(anim.IsPlaying("Lion_Idle"));
        Input.keys.Add("space");
        Host.Frames(1);
        Assert.True(anim.IsPlaying(spaceClip));
        // Space plays attack at time scale 0.5 in Level1 and attackNail at normal speed in Level4;
        // 110 frames later time is back at 1 either way.
        Assert.Equal(spaceClip == "attack" ? 0.5f : 1f, Time.timeScale);
        Input.keys.Clear();
        Host.Frames(110);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void LionSkipClickEndsTheCutSceneAndHidethingsParksTheAttackButton()
    {
        var hud = LionHud("Level3", out _);
        // After the first frame the attack button sits at x 7.17.
        Assert.Equal(7.17f, hud.attack.transform.position.x);
        // Slow motion plus hidden camera and controls set up a cut scene for the skip click to
        // end.
        Time.timeScale = 0.5f;
        hud.MainCamera.SetActive(false);
        hud.Controls.SetActive(false);
        Host.Click(hud.Skip);
        Assert.Equal(1, Time.timeScale);
        Assert.False(hud.Skip.activeSelf || hud.SideCamera.activeSelf);
        Assert.True(hud.MainCamera.activeSelf && hud.Controls.activeSelf);
        Assert.True(hud.Player.GetComponent<Animation>().IsPlaying("Lion_Idle"));
        // hidethings 1 moves the button to x 12 and 0 brings it back to 7.17, each on the next
        // frame.
        StaticVariables.hidethings = 1;
        Host.Frames(1);
        Assert.Equal(12f, hud.attack.transform.position.x);
        StaticVariables.hidethings = 0;
        Host.Frames(1);
        Assert.Equal(7.17f, hud.attack.transform.position.x);
    }

    [Fact]
    public void SmoothFollowSettlesBehindAndAboveItsTarget()
    {
        var target = Host.Obj("Player").transform;
        target.position = new Vector3(10, 0, 0);
        // Yaw 90 faces the target along +x, so "behind" lies toward smaller x.
        target.eulerAngles = new Vector3(0, 90, 0);
        var cam = Host.Add<SmoothFollowCSharp>("Main Camera");
        cam.target = target;
        // After one frame the camera has only begun to rise from the origin; it eases toward its
        // goal rather than jumping.
        Host.Frames(1);
        Assert.InRange(cam.transform.position.y, 0.01f, 0.1f);
        Host.Frames(300);
        var p = cam.transform.position;
        // Settled, the camera sits 6 units behind at x 4 and 1.5 above, on the target's z, facing
        // the same yaw.
        Assert.Equal(4, p.x, 2);
        Assert.Equal(1.5f, p.y, 2);
        Assert.Equal(0, p.z, 2);
        Assert.Equal(90, cam.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void HealthLookFacesTheCameraScalesWithDistanceAndFloatsAboveTheBody()
    {
        var cam = Host.Obj("Main Camera", null, "MainCamera");
        cam.AddComponent<Camera>();
        // The label ends up at (0, 3, 0), 20 units from the camera at (0, 3, -20).
        cam.transform.position = new Vector3(0, 3, -20);
        var deer = Host.Obj("Deer");
        Host.Obj("Body", deer.transform).transform.localPosition = new Vector3(0, 2, 0);
        // The label's local y is expected to be the body's 2 plus yOffset 1.
        var label = Host.Add<HealthLook>("Label", deer.transform);
        (label.yOffset, label.sizeOffset) = (1, 10);
        Host.Frames(2);
        Assert.Equal(3, label.transform.localPosition.y, 3);
        // Scale is distance over sizeOffset: 20 / 10 = 2; once the deer moves to z 10 the distance
        // is 30 and the scale 3. Yaw 180 turns the label toward the camera behind it.
        Assert.Equal(2, label.transform.localScale.x, 3);
        Assert.InRange(label.transform.eulerAngles.y, 179.5f, 180.5f);
        deer.transform.position = new Vector3(0, 0, 10);
        Host.Frames(1);
        Assert.Equal(3, label.transform.localScale.y, 3);
    }

    [Fact]
    public void ArrowKeepsTurningAt80DegreesASecond()
    {
        var arrow = Host.Add<ArrowMovement>("Arrow");
        // Two zero-length frames let the arrow start without turning, giving a base angle to
        // measure from.
        Host.Frames(2, 0);
        float y0 = arrow.transform.eulerAngles.y;
        // Four 0.25 s frames make one second, 80 degrees; twenty more make six seconds in all, 480
        // degrees, which wraps to 120.
        Host.Frames(4, 0.25f);
        Assert.Equal(80, Mathf.Repeat(arrow.transform.eulerAngles.y - y0, 360), 1);
        Host.Frames(20, 0.25f);
        Assert.Equal(120, Mathf.Repeat(arrow.transform.eulerAngles.y - y0, 360), 1);
    }

    [Theory]
    [InlineData(1, "bengal_tiger")]
    [InlineData(2, "bengal_tiger white")]
    public void TigerTextureDressesTheBodyByTigerID(int id, string texture)
    {
        // The static TigerID must be set before the tiger's first frame picks the texture for its
        // child named Body.
        StaticVariables.TigerID = id;
        var tiger = Host.Obj("Tiger");
        var body = Host.Obj("Body", tiger.transform).AddComponent<SpriteRenderer>();
        tiger.AddComponent<TigerTexture>();
        Host.Frames(1);
        Assert.Equal(texture, body.material.mainTexture.name);
    }

    [Theory]
    [InlineData(typeof(player_script), "health_level")]
    [InlineData(typeof(player_script1), "health_level1")]
    public void PlayerScriptShowsTheLevelAtLeast100(Type kind, string key)
    {
        // The shown level never drops below 100: a stored 40 shows 100 and a stored 107 shows 107,
        // re-read each frame.
        PlayerPrefs.SetInt(key, 40);
        var text = Host.Add<Text>("Level");
        // Reflection adds the component and sets its level field because the script type arrives
        // as a Type value.
        var script = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(kind).Invoke(Host.Obj("Player"), null);
        kind.GetField("level").SetValue(script, text);
        Host.Frames(1);
        Assert.Equal("100", text.text);
        PlayerPrefs.SetInt(key, 107);
        Host.Frames(1);
        Assert.Equal("107", text.text);
    }

    [Fact]
    public void AttackButtonHidesWhenAHorseEntersTheTrigger()
    {
        var button = Host.Obj("attackbutton");
        // The button starts hidden; the trigger zone's first frame turns it on.
        button.SetActive(false);
        var zone = Host.Obj("Zone");
        zone.AddComponent<BoxCollider>().isTrigger = true;
        zone.AddComponent<attck>().attackbutton = button;
        var deer = Host.Obj("Deer", null, "Deer");
        var horse = Host.Obj("Horse", null, "Horse");
        foreach (var animal in new[] { deer, horse })
        {
            Host.Obj("Leg", animal.transform).AddComponent<BoxCollider>();
            animal.transform.position = new Vector3(0, 0, 20);
        }
        Host.Frames(1);
        Assert.True(button.activeSelf);
        // Each animal's collider sits on a child named Leg; the deer entering leaves the button
        // shown, and only the horse hides it.
        deer.transform.position = Vector3.zero;
        Host.Frames(1);
        Assert.True(button.activeSelf);
        horse.transform.position = Vector3.zero;
        Host.Frames(1);
        Assert.False(button.activeSelf);
    }

    [Fact]
    public void RadarStaysOn()
    {
        var player = Host.Obj("Player");
        var radar = player.AddComponent<RadarSystem>();
        Host.Add<main_scripts_elribex>("Main").player = player;
        // main_scripts_elribex turns the radar back on whenever it finds it off, as the second
        // check after another disable shows.
        radar.enabled = false;
        Host.Frames(1);
        Assert.True(radar.enabled);
        radar.enabled = false;
        Host.Frames(1);
        Assert.True(radar.enabled);
    }

    [Fact]
    public void TimerCountsUnpausedSecondsAndMovesItsStart()
    {
        var t = Host.Add<Timer>("Timer");
        Host.Frames(4, 0.25f);
        // Before StartTimer, elapsed seconds read -1.
        Assert.Equal(-1, t.GetElapsedSeconds());
        t.StartTimer();
        // Eight 0.25 s frames make 2 s; the four paused frames add nothing, and four after resume
        // add 1, for 3.
        Host.Frames(8, 0.25f);
        Assert.Equal(2, t.GetElapsedTime());
        t.pause();
        Host.Frames(4, 0.25f);
        Assert.Equal(2, t.GetElapsedSeconds());
        t.resume();
        Host.Frames(4, 0.25f);
        Assert.Equal(3, t.GetElapsedSeconds());
        // Increment lowers the elapsed reading and Decrement raises it: 3 - 1 = 2, then 2 + 2 = 4.
        // The test then expects Decrement(1), and Increment(10) after a fresh start, each to leave
        // isStarted false.
        t.Increment(1);
        Assert.Equal(2, t.GetElapsedSeconds());
        t.Decrement(2);
        Assert.Equal(4, t.GetElapsedSeconds());
        t.Decrement(1);
        Assert.False(t.isStarted);
        t.StartTimer();
        t.Increment(10);
        Assert.False(t.isStarted);
    }

    [Fact]
    public void TimerToggleFiresOnceEveryDelayAndNotWhilePaused()
    {
        var t = Host.Add<Timer>("Timer");
        t.SetTimeDuration(2);
        t.StartTimer();
        var fired = new List<float>();
        // Toggle is polled once per 0.25 s frame, and the level time of each true result is
        // recorded.
        void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Host.Frames(1, 0.25f);
                if (t.Toggle()) fired.Add(Time.timeSinceLevelLoad);
            }
        }
        Run(24);
        t.pause();
        Run(12);
        t.resume();
        Run(8);
        // With a 2 s duration it fires at 2, 4 and 6; the 3 paused seconds from 6 to 9 don't
        // count, so the next 2 unpaused seconds end at 11.
        Assert.Equal(new[] { 2f, 4f, 6f, 11f }, fired);
    }

    [Fact]
    public void UtilsMapsThe800x480LayoutToTheScreenAndReadsNetworkAndBackKey()
    {
        Screen.width = 1920;
        Screen.height = 1080;
        // The layout is 800x480: 400 and 240 map to 960 and 540 at 1920x1080, a scale of 2.4
        // across and 2.25 down.
        Assert.Equal(new[] { 960f, 540f, 960f, 540f }, new[] { Utils.getX(400), Utils.getY(240), Utils.percX(400), Utils.percY(240) });
        // 1.0667 equals (1920 / 1080) / (800 / 480), the screen's aspect over the layout's.
        Assert.Equal(1.0667f, Utils.getVector3(Vector3.one).x, 3);
        var t = Host.Obj("Button").transform;
        t.localPosition = new Vector3(3, 1, 0);
        Assert.Equal(2.6667f, Utils.getMultiObjectY(t), 3);
        // makeMultiresObject widens x scale to 1.1852 and moves x from 3 to 3.5556, the same
        // factor, leaving y scale at 1.
        Utils.makeMultiresObject(t);
        Assert.Equal(1.1852f, t.localScale.x, 3);
        Assert.Equal(1, t.localScale.y);
        Assert.Equal(3.5556f, t.localPosition.x, 3);
        Assert.Equal(1.1852f, Utils.getMultiObjPosX(1), 3);
        // With no reachability set the device reads as offline; carrier data counts as connected.
        Assert.False(Utils.isInternetConnected());
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Assert.True(Utils.isInternetConnected());
        // The back key reads true on the frame escape is added and false once a frame has passed,
        // although escape stays in Input.keys.
        Input.keys.Add("escape");
        Assert.True(new Utils().isBackKeyPressed());
        Host.Frames(1);
        Assert.False(new Utils().isBackKeyPressed());
    }
}
