/*
 * Drives each animal script through Engine the way the game would. World builds the HUD, the
 * player and the health bar manager. Animal adds a script of a runtime type and fills its public
 * fields by reflection through Fill. The tests then move the player and step frames directly or
 * through Host, and read results from PlayerPrefs, StaticVariables, Time.timeScale, slider values
 * and which objects are active. Engine.errors must stay empty at the end, because the engine
 * records script exceptions there and carries on instead of throwing.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The animals run as the level joins them: the player walks up, trigger boxes touch, the player's
/// clips play, bites reach HealthBarManagerTiger on "red". The world lies at y = -100, off the HUD
/// camera's rays.
/// </summary>
public class AnimalTests
{
    /// <summary>
    /// All placements add an x offset to this point and never change y or z, so every distance in
    /// these tests is a difference of x values.
    /// </summary>
    static readonly Vector3 Ground = new Vector3(0, -100, 0);
    /// <summary>
    /// One list goes to the player, every animal and every HUD part alike, whichever script plays
    /// from them.
    /// </summary>
    static readonly string[] clips = { "idle", "run", "death", "die", "horse_trot", "horse_looking_around", "attack", "attackNail",
        "biteHigh", "swim", "walk", "walk2", "swing", "Take 001", "Lion_Attack_Start", "Lion_Idle", "Lion_Howl", "Lion_Run", "Attack", "getHit", "horse_kick" };

    /// <summary>
    /// xUnit makes a new instance for every test, so this reset runs before each one.
    /// </summary>
    public AnimalTests() => Host.Reset();

    // The level's HUD and the player (tagged Player, with a character controller and its clips),
    // and "red" holding the player's health bar manager.
    static GameObject World()
    {
        Host.HudCamera();
        Host.Obj("attackbutton");
        Host.Obj("JoyStick");
        Host.Obj("gameover");
        // The player's bar, read back through PlayerHealth, starts full. The tiger and horse bars
        // start at 0.74, the same value Fill gives animal sliders.
        Host.Add<Slider>("Slider").value = 1;
        Host.Add<Slider>("Slider_tiger").value = 0.74f;
        Host.Add<Slider>("Slider_horsebar").value = 0.74f;
        var player = Host.Obj("Player", null, "Player");
        player.transform.position = Ground;
        player.AddComponent<CharacterController>();
        Host.Clips(player, 1, clips);
        // The same Fill as for animals: each null GameObject field of HealthBarManagerTiger
        // becomes a named part, and a field called Source would become the player.
        Fill(Host.Obj("red").AddComponent<HealthBarManagerTiger>(), player);
        return player;
    }

    // An animal at x on the ground: clips, a trigger box of that size, an agent, and its script with
    // the fields the scene sets: HUD parts, the Skip button (hidden), hunt points at its own spot,
    // nine flee points at x = -60.
    static MonoBehaviour Animal(Type type, GameObject player, float x, float box)
    {
        var go = Host.Obj("animal");
        go.transform.position = Ground + new Vector3(x, 0, 0);
        Host.Clips(go, 1, clips);
        var trigger = go.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.size = Vector3.one * box;
        go.AddComponent<NavMeshAgent>();
        // AddComponent<T> is generic with a new() constraint, so the runtime type is bound through
        // MakeGenericMethod and invoked with no arguments.
        var script = (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
        Fill(script, player);
        // Fill runs first so that levelUp and Skip exist. F gives null for a script without the
        // field, hence the null-conditional calls.
        F(script, "levelUp")?.SetActive(false);
        Skip(script)?.SetActive(false);
        // A script that looks for a PlayerJoyStick on the controls finds one, but it is disabled,
        // so Engine never runs its Update.
        if (F(script, "controls") != null) F(script, "controls").AddComponent<PlayerJoyStick>().enabled = false;
        return script;
    }

    // Every unset public field of the script as the scene would set it; sliders start as full bars.
    static void Fill(MonoBehaviour script, GameObject player)
    {
        // Only fields that are still null are set. Value-type fields box to a non-null value and
        // are never touched, and whatever the script's own initialisers set is kept.
        foreach (var f in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
        {
            var at = script.transform.position;
            if (f.FieldType == typeof(GameObject))
                f.SetValue(script, f.Name == "Source" ? player : f.Name.ToLower() == "skip" ? Host.Button(f.Name) : Part(f.Name));
            else if (f.FieldType == typeof(Slider))
            {
                var slider = Host.Add<Slider>(f.Name);
                slider.value = 0.74f;
                f.SetValue(script, slider);
            }
            else if (f.FieldType == typeof(Transform))
                f.SetValue(script, Point(at));
            else if (f.FieldType == typeof(Transform[]))
                f.SetValue(script, Enumerable.Range(0, 9).Select(i => Point(Ground + new Vector3(-60, 0, 0))).ToArray());
            else if (f.FieldType == typeof(NavMeshAgent))
                f.SetValue(script, script.GetComponent<NavMeshAgent>());
        }
    }

    static GameObject Part(string name)
    {
        var go = Host.Obj(name);
        // Replaces the plain Transform that the GameObject constructor added before any other
        // component is put on the part.
        go.AddComponent<RectTransform>();
        Host.Clips(go, 1, clips);
        return go;
    }

    static Transform Point(Vector3 at)
    {
        var t = Host.Obj("point").transform;
        t.position = at;
        return t;
    }

    /// <summary>
    /// GetField sees only public fields and matches case, so a missing name, a differently cased
    /// one or a non-GameObject value gives null.
    /// </summary>
    static GameObject F(object script, string field) => script.GetType().GetField(field)?.GetValue(script) as GameObject;

    /// <summary>
    /// The scripts spell this field both ways, and the first one that exists wins.
    /// </summary>
    static GameObject Skip(object script) => F(script, "Skip") ?? F(script, "skip");

    static void At(GameObject player, float x) => player.transform.position = Ground + new Vector3(x, 0, 0);

    static void Until(Func<bool> done, float seconds = 0.1f)
    {
        // At most 400 frames, which is 40 unscaled seconds at the default 0.1 s, then the test
        // fails if done never held.
        for (int i = 0; i < 400 && !done(); i++) Engine.Step(seconds);
        Assert.True(done());
    }

    // One landed blow on an animal at x = 0 with a box of 4: the player steps out of its trigger
    // (x = 4), back in with the clip playing (x = 2), and out again.
    static void Hit(GameObject player, string clip)
    {
        // Starting outside the trigger makes the return to x = 2 an OnTriggerEnter rather than a
        // Stay, because Engine sends Enter only for a pair that was not touching in the frame
        // before.
        At(player, 4);
        Engine.Step(0.02f);
        At(player, 2);
        // The clip plays during the step in which the trigger is entered, so a handler that checks
        // the player's Animation sees the blow.
        player.GetComponent<Animation>().Play(clip);
        Engine.Step(0.02f);
        // Leaving again ends the touch, so the next Hit enters afresh.
        At(player, 4);
        Engine.Step(0.02f);
    }

    /// <summary>
    /// Looked up by name on every access. This is the Slider that World starts at 1.
    /// </summary>
    static Slider PlayerHealth => GameObject.Find("Slider").GetComponent<Slider>();

    [Theory]
    [InlineData(typeof(DeerBahaviour), "health_level1", 5, "Take 001")]
    [InlineData(typeof(horseBehaviour), "health_level1", 7, "Take 001")]
    [InlineData(typeof(deerbehaviorlion), "health_level", 5, "Lion_Attack_Start")]
    [InlineData(typeof(horsebehaviorlion), "health_level", 7, "Lion_Attack_Start")]
    public void PreyFleesAndACatchPlaysTheCutSceneShowsTheEatControlsRaisesTheLevelAndRespawns(Type type, string key, int gain, string clip)
    {
        var player = World();
        // The level is saved at 30, so the end checks for exactly 30 + gain.
        PlayerPrefs.SetInt(key, 30);
        var prey = Animal(type, player, 0, 2);
        // At x = 12 the player is well away from the prey's box of 2, yet after ten frames of 0.1
        // s the prey is below x = -2, so it flees before any touch.
        At(player, 12);
        Host.Frames(10, 0.1f);
        Assert.True(prey.transform.position.x < -2);

        // One unit past the prey's current x is inside its trigger. The catch slows time, plays
        // the given clip on the player, shows Skip and hides Controls, all in that same step.
        At(player, prey.transform.position.x + 1);
        Engine.Step(0.02f);
        Assert.True(Time.timeScale < 1);
        Assert.True(player.GetComponent<Animation>().IsPlaying(clip));
        Assert.True(Skip(prey).activeSelf);
        Assert.False(F(prey, "Controls").activeSelf);

        // When eatbtn appears, time is back to 1 and the Red part's x scale is 0.07 under
        // 0.741129, to four decimals.
        Until(() => F(prey, "eatbtn").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0.741129f - 0.07f, F(prey, "Red").transform.localScale.x, 4);
        // The respawn is seen as the level risen by gain and the prey's collider enabled again.
        // After it, eatbtn is hidden, the prey stands at the flee points' x = -60 and Controls is
        // back.
        Until(() => PlayerPrefs.GetInt(key) == 30 + gain && prey.GetComponent<Collider>().enabled);
        Assert.False(F(prey, "eatbtn").activeSelf);
        Assert.Equal(-60, prey.transform.position.x, 3);
        Assert.True(F(prey, "Controls").activeSelf);
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(typeof(DeerBahaviour), "health_level1", 5, true)]
    [InlineData(typeof(horseBehaviour), "health_level1", 7, true)]
    [InlineData(typeof(deerbehaviorlion), "health_level", 5, false)]
    [InlineData(typeof(horsebehaviorlion), "health_level", 7, false)]
    public void SkipEndsThePreyCutSceneWithTheEatControlsAndTheCatchStillCountsOnce(Type type, string key, int gain, bool clicks)
    {
        var player = World();
        var audio = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
        var prey = Animal(type, player, 0, 2);
        // One unit from the prey, as in the first theory, so the catch starts on the first step.
        At(player, 1);
        Engine.Step(0.02f);
        Assert.True(Time.timeScale < 1);

        // deerbehaviorlion is driven by calling its listener directly. The other types get a press
        // and release on their Skip button, and clicks says whether the press starts the button
        // click sound.
        if (prey is deerbehaviorlion lionDeer) lionDeer.SkipUpClickListener();
        else
        {
            Host.Press(Skip(prey));
            Assert.Equal(clicks, Host.Source(audio, "buttonClickSource").isPlaying);
            Host.Release();
        }
        Assert.Equal(1, Time.timeScale);
        Assert.False(Skip(prey).activeSelf);
        Assert.True(F(prey, "eatbtn").activeSelf && F(prey, "Controls").activeSelf);
        // The level equals gain right after Skip and still equals it once the respawn has
        // re-enabled the collider, so the catch is counted only once.
        Assert.Equal(gain, PlayerPrefs.GetInt(key));

        Until(() => prey.GetComponent<Collider>().enabled);
        Assert.Equal(gain, PlayerPrefs.GetInt(key));
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(typeof(DeerBahaviour))]
    [InlineData(typeof(deerbehaviorlion))]
    public void PreyTouchedFromBeyondTheCatchStillFlees(Type type)
    {
        var player = World();
        // A box of 16 reaches the player at x = 7, far beyond the one unit of a catch, and the
        // prey still flees past x = -2 within one second.
        var prey = Animal(type, player, 0, 16);
        At(player, 7);
        Host.Frames(10, 0.1f);
        Assert.True(prey.transform.position.x < -2);
    }

    [Fact]
    public void EveryThirdTouchOfAnyPreyAsksForTheAdvertAndShowsLevelUp()
    {
        var player = World();
        var deer = Animal(typeof(DeerBahaviour), player, 0, 16);
        // With boxes of 16 and one animal at x = 100, a player at x = 50 touches neither animal,
        // so each Touch is exactly one enter and one exit.
        var horse = Animal(typeof(horsebehaviorlion), player, 100, 16);
        void Touch(MonoBehaviour prey)
        {
            At(player, prey.transform.position.x + 7);
            Engine.Step(0.02f);
            At(player, 50);
            Engine.Step(0.02f);
        }

        Touch(deer);
        Touch(horse);
        // horsebehaviorlion.ad is a single static counter that both species add to. The third
        // touch resets it to 0 and shows levelUp only on the prey touched then, and the touches at
        // x + 7 never slow time.
        Assert.Equal(2, horsebehaviorlion.ad);
        Assert.False(F(deer, "levelUp").activeSelf || F(horse, "levelUp").activeSelf);
        Touch(deer);
        Assert.Equal(0, horsebehaviorlion.ad);
        Assert.True(F(deer, "levelUp").activeSelf);
        Assert.False(F(horse, "levelUp").activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData(typeof(CheetahBehaviour), 10, 15)]
    [InlineData(typeof(CrocodileBehaviour), 2, 10)]
    [InlineData(typeof(WolfBehaviour), 2, 10)]
    public void PredatorChasesBitesThePlayerAndDiesAfterItsHits(Type type, int hits, float bite)
    {
        var player = World();
        var predator = Animal(type, player, -30, 4);
        ((Transform)type.GetField("EnemyHuntPos").GetValue(predator)).position = Ground;
        At(player, 4);
        Until(() => Vector3.Distance(predator.transform.position, Ground) < 0.01f);
        // One bite on arrival lowers mHealth by that type's bite, and the bar reads 0.7 for both
        // bite sizes.
        Assert.Equal(100 - bite, StaticVariables.mHealth);
        Assert.Equal(0.7f, PlayerHealth.value, 3);

        // hits - 1 blows leave the death count at 0, and the blow with number hits kills the
        // predator.
        for (int i = 1; i < hits; i++) Hit(player, "attackNail");
        Assert.Equal(0, StaticVariables.NoofAnimalsDied);
        Hit(player, "attackNail");
        Assert.Equal(1, StaticVariables.NoofAnimalsDied);
        // The destroyed script compares equal to null through UnityEngine.Object's == operator,
        // which is what Until waits for. F can still read fields from the dead C# object.
        Until(() => predator == null);
        Assert.Equal(1, Time.timeScale);
        Assert.True(F(predator, "Controls").activeSelf);
        Assert.Empty(Engine.errors);
    }

    // A blow landed from beyond the bite's reach, with the bite ready, still leaves the animal biting.
    [Theory]
    [InlineData(typeof(CheetahBehaviour), 6, "attackNail")]
    [InlineData(typeof(CrocodileBehaviour), 11, "attackNail")]
    [InlineData(typeof(WolfBehaviour), 6, "attackNail")]
    [InlineData(typeof(enemybehaviour), 11, "Lion_Attack_Start")]
    [InlineData(typeof(enemybehaviour1), 11, "Take 001")]
    [InlineData(typeof(enemybehaviour2), 11, "Take 001")]
    public void AnimalHitFromBeyondItsBiteBitesAgain(Type type, float reach, string clip)
    {
        var player = World();
        // The box grows with reach so that a blow from x = reach still touches the trigger. The
        // clip is then stopped and the player waits at x = 2 for 25 frames of 0.2 s, and a bar
        // below 1 shows a bite after the blow.
        Animal(type, player, 0, 2 * reach);
        At(player, reach);
        player.GetComponent<Animation>().Play(clip);
        Engine.Step(0.02f);
        player.GetComponent<Animation>().Stop();
        At(player, 2);
        Host.Frames(25, 0.2f);
        Assert.True(PlayerHealth.value < 1);
    }

    [Theory]
    [InlineData(typeof(enemybehaviour), "health_level", "Lion_Howl", "Lion_Attack_Start")]
    [InlineData(typeof(enemybehaviour1), "health_level1", "Take 001", "Take 001")]
    [InlineData(typeof(enemybehaviour2), "health_level1", "Take 001", "Take 001")]
    public void RivalIntroducesTheFightBitesAndIsBeatenByLevelSizedHits(Type type, string key, string intro, string hit)
    {
        var player = World();
        // For enemybehaviour, level 1001 gives hits of 0.2 (see the next theory). Three hits leave
        // 0.74 - 0.6 = 0.14 of the slider Fill set, and the fourth ends the fight and adds 15.
        PlayerPrefs.SetInt(key, 1001);
        var rival = Animal(type, player, 0, 4);
        var controls = F(rival, "controls");
        // x = 32 is far outside the box of 4, yet the first step already starts the intro:
        // controls hidden, lioncamera shown and the intro clip on the player.
        At(player, 32);
        Engine.Step(0.02f);
        Assert.False(controls.activeSelf);
        Assert.True(F(rival, "lioncamera").activeSelf);
        Assert.True(player.GetComponent<Animation>().IsPlaying(intro));
        Until(() => controls.activeSelf);

        At(player, 2);
        // At x = 2 the rival bites until the player's bar falls below 0.85.
        Until(() => PlayerHealth.value < 0.85f);
        for (int i = 0; i < 3; i++) Hit(player, hit);
        Assert.Equal(1001, PlayerPrefs.GetInt(key));
        Hit(player, hit);
        Assert.Equal(1016, PlayerPrefs.GetInt(key));
        Assert.False(F(rival, "Red").activeSelf);
        // Only enemybehaviour shows eatbtn after the win.
        if (type == typeof(enemybehaviour)) Until(() => F(rival, "eatbtn").activeSelf);
        // The respawn is seen as the collider enabled again and the rival's slider refilled above
        // 0.7.
        Until(() => rival.GetComponent<Collider>().enabled && ((Slider)type.GetField("slider").GetValue(rival)).value > 0.7f);
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(typeof(enemybehaviour), "health_level", 999, 0.04f)]
    [InlineData(typeof(enemybehaviour), "health_level", 1000, 0.1f)]
    [InlineData(typeof(enemybehaviour), "health_level", 1001, 0.2f)]
    [InlineData(typeof(enemybehaviour1), "health_level1", 999, 0.04f)]
    [InlineData(typeof(enemybehaviour2), "health_level1", 999, 0.04f)]
    public void RivalHitsAreSizedByTheSavedLevel(Type type, string key, int level, float damage)
    {
        var player = World();
        PlayerPrefs.SetInt(key, level);
        var rival = Animal(type, player, 0, 4);
        // The first step lets the rival start. Hit then steps out and back in with that rival's
        // attack clip.
        At(player, 4);
        Engine.Step(0.02f);
        Hit(player, type == typeof(enemybehaviour) ? "Lion_Attack_Start" : "Take 001");
        // Each rival's slider starts at 0.74 from Fill, so at level 1000 one hit leaves 0.74 - 0.1
        // = 0.64, at 999 it leaves 0.70 and at 1001 it leaves 0.54.
        Assert.Equal(0.74f - damage, ((Slider)type.GetField("slider").GetValue(rival)).value, 3);
    }

    [Theory]
    [InlineData("HealthManager", 499, 0.3f)]
    [InlineData("HealthManager", 500, 0.1f)]
    [InlineData("HealthManager", 501, 0.09f)]
    [InlineData("HealthManagerTiger", 999, 0.3f)]
    [InlineData("HealthManagerTiger", 1000, 0.2f)]
    [InlineData("HealthManagerTiger", 1001, 0.09f)]
    [InlineData("HealthManagerLion", 1000, 0.2f)]
    public void HealthBarTakesTheAttackersTierOncePerAttackClip(string attacker, int level, float damage)
    {
        World();
        // Every attacker reads its tier from health_level1. For HealthManager, 499 costs 0.3, 500
        // costs 0.1 and 501 costs 0.09.
        PlayerPrefs.SetInt("health_level1", level);
        // One step runs Start before any message is sent.
        Engine.Step(0.02f);
        var red = GameObject.Find("red").GetComponent<HealthBarManagerTiger>();
        red.SendMessage(attacker);
        // A second message at the same moment is ignored, so the bar falls by damage only once,
        // for example 1 - 0.3 = 0.7.
        red.SendMessage(attacker);
        Assert.Equal(1 - damage, PlayerHealth.value, 3);
        // After 1.2 s of frames the next message counts again, leaving 1 - 2 × damage.
        Host.Frames(6, 0.2f);
        red.SendMessage(attacker);
        Assert.Equal(1 - 2 * damage, PlayerHealth.value, 3);
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData("HealthManager", "elephent")]
    [InlineData("HealthManagerTiger", "tiger")]
    [InlineData("HealthManagerLion", "lion")]
    public void HealthAtZeroRunsTheGameOverSequence(string attacker, string hidden)
    {
        World();
        Engine.Step(0.02f);
        var red = GameObject.Find("red").GetComponent<HealthBarManagerTiger>();
        var failed = red.failedlevel;
        Assert.False(failed.activeSelf);
        PlayerHealth.value = 0.2f;
        // One attack from 0.2 leaves the bar at exactly 0, not below it.
        red.SendMessage(attacker);
        Engine.Step(0.02f);
        Assert.Equal(0, PlayerHealth.value);
        // hidden names a field of HealthBarManagerTiger whose object goes inactive once this
        // attacker's damage ends the player.
        Assert.False(F(red, hidden).activeSelf);
        Assert.True(red.frontcam.activeSelf && red.redsign.activeSelf);
        Assert.False(red.controls.activeSelf || red.runbutton.activeSelf || red.attackbtn.activeSelf);
        // Nine frames of 0.2 s (1.8 s) keep time running and failedlevel hidden. Two more (2.2 s)
        // stop time and show it.
        Host.Frames(9, 0.2f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(failed.activeSelf);
        Host.Frames(2, 0.2f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(failed.activeSelf);
        Assert.Empty(Engine.errors);
    }
}
