// The example host, not the engine. The scripts of src/ are run by a game engine that is not here;
// this short program does the engine's and the scenes' part on the stand-in of stubs/ and no more:
// it builds each scene from the real scripts (objects named and tagged as the scripts look them up,
// public fields set as a scene sets them, the clips they play), steps frames with Engine.Step,
// presses buttons as a player does, and prints one line a step of what the game did.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

const float Frame = 0.02f;
TextMesh clock = null;
string shown = null;

// Splash: LoadingScript moves on by itself.
Obj("Loading").AddComponent<LoadingScript>();
Step(0);
Until(() => Application.loadedLevelName != "", 5, "the splash to move on");
Say($"splash: LoadingScript asked for {Application.loadedLevelName} after {Time.time:0.0} s");

// MainMenuScene: Play is a HUD button pressed with the mouse.
HudCamera();
var menu = Obj("Menu").AddComponent<MainMenuScene>();
menu.play = Button("play", 0, 2);
menu.sound = Button("sound", 3, 0);
menu.rateus = Button("rateus", -3, 0);
menu.moreapp = Button("moreapp", 0, -2);
menu.fbLike = Button("fbLike", 5, 0);
Step(Frame);
Click(menu.play);
Expect(Application.loadedLevelName == "TigerSelection", "Play to ask for TigerSelection");
Say($"main menu: Play clicked, asks for {Application.loadedLevelName}");

// The level picker (the scene that holds it is not named in src/; it is built next).
HudCamera();
var picker = Obj("LevelPicker").AddComponent<LevelClickListeners>();
picker.Back = Button("Back", -6, 4);
picker.watchVideo = Button("watchVideo", 6, 4);
Obj("loading").AddComponent<SpriteRenderer>().enabled = false;
var bright = Obj("BrightButtons");
var dark = Obj("DarkButtons");
for (int i = 0; i < 9; i++)
{
    var levelButton = Button((i + 1).ToString(), -4 + i % 3 * 4, 2 - i / 3 * 2.5f, bright.transform);
    levelButton.GetComponent<DialogButton>().Tagging = i;
    Obj("lock" + (i + 1), dark.transform).transform.localPosition = levelButton.transform.localPosition;
}
Step(Frame);
Expect(PlayerPrefs.GetInt("UnlockedLevels") == 3, "the first run to unlock 3 levels");
int hidden = Enumerable.Range(0, 9).Count(i => !dark.transform.GetChild(i).gameObject.activeSelf);
Say($"level picker: first run saved UnlockedLevels {PlayerPrefs.GetInt("UnlockedLevels")}, {hidden} lock covers hidden");
Click(bright.transform.GetChild(1).gameObject);
Expect(Application.loadedLevelName == "Level2", "level 2 to ask for Level2");
Say($"level picker: level 2 clicked, saved SelectedLevel {PlayerPrefs.GetInt("SelectedLevel")}, asks for {Application.loadedLevelName}");

// Level2: the world lies far from the HUD camera's view, so its rays meet only the HUD buttons.
HudCamera();
Obj("LevelSuccess").AddComponent<AudioSource>().clip = new AudioClip { name = "LevelComplete", length = 2 };
var tiger = Obj("Tiger", tag: "Player");
tiger.transform.position = new Vector3(1000, 0, 0);
tiger.AddComponent<CharacterController>().size = new Vector3(2, 2, 4);
tiger.AddComponent<RadarSystem>();
Clips(tiger, 1, "idle!", "walk!", "run!", "attackNail", "die");
Clips(tiger, 1.5f, "attack");
var wolf = Obj("Wolf");
wolf.transform.position = new Vector3(1000, 0, 56);
var wolfTrigger = wolf.AddComponent<BoxCollider>();
wolfTrigger.isTrigger = true;
wolfTrigger.size = new Vector3(3, 3, 3);
wolf.AddComponent<NavMeshAgent>().speed = 4;
Clips(wolf, 1, "idle!", "run!", "attack", "death");
var wolfBar = Obj("WolfHealth", wolf.transform);
wolfBar.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
var mainCamera = Obj("Main Camera", tag: "MainCamera");
var faceCamera = Obj("FaceCamera");
faceCamera.AddComponent<Camera>().enabled = false;
var sideCamera = Obj("SideCamera");
sideCamera.SetActive(false);

// The HUD: joystick under Controls, the bars, the buttons, the dialogs and the texts.
var controls = Obj("Controls");
var stick = Obj("JoyStick", controls.transform);
stick.transform.position = new Vector3(0.15f, 0.25f, 0);
stick.AddComponent<GUITexture>().pixelInset = new Rect(-64, -64, 128, 128);
var joy = stick.AddComponent<PlayerJoyStick>();
joy.player = tiger.transform;
joy.playerSpeed = 5;
joy.MainCamera = mainCamera;
var bars = Obj("Bars");
var health = Obj("Slider", bars.transform).AddComponent<Slider>();
health.value = 1;
Obj("Slider_Energy", bars.transform).AddComponent<Slider>();
var eatBar = Obj("EatBar");
var eatSlider = Obj("Slider_eat", eatBar.transform).AddComponent<Slider>();
eatBar.SetActive(false);
var attack = Button("attackbutton", 7.17f, -4.12f);
var eat = Button("eatbutton", 5, -4);
eat.SetActive(false);
var skip = Button("Skip", 6, 4);
skip.SetActive(false);
var pause = Button("PauseButton", -7, 4.5f);
var pausePanel = Obj("PausePanel");
var success = Obj("LevelComplete");
success.SetActive(false);
var gameover = Obj("gameover");
var objective = Obj("Objective");
var ok = Button("OK", 0, -2, objective.transform);
clock = Obj("Time").AddComponent<TextMesh>();
var killed = Obj("Killed").AddComponent<TextMesh>();

var level = Obj("Level").AddComponent<MainScript>();
level.ObjSuccess = success;
level.ObjFail = gameover;
level.PauseButton = pause;
level.PauseObject = pausePanel;
level.Bars = bars;
level.Player = tiger;
level.AttackButton = attack;
level.Objective = objective;
level.Controls = controls;
level.Skip = skip;
level.DeerDied = 1;
level.TargetTime = 120;
level.TimeText = clock;
level.NoDeerDied = killed;
level.changeCameraToFace = Button("changeCameraToFace", -7, 0);
level.changeCameraView = Button("changeCameraView", -7, -2);
level.pivot = Obj("Pivot");
level.mainCamera = mainCamera.AddComponent<Camera>();
level.faceCamera = faceCamera.GetComponent<Camera>();

var dialog = objective.AddComponent<ObjectiveDialogButtons>();
dialog.OK = ok;
dialog.Controls = controls;
dialog.objectiveDialog = objective;
dialog.pauseButton = pause;

var red = Obj("red").AddComponent<HealthBarManagerTiger>();
red.redsign = Obj("RedSign");
red.frontcam = Obj("FrontCamera");
red.elephent = wolf; // the wolf sends HealthManager, whose cool-down reads this object's "attack" clip

var lion = Obj("AttackButtonScript").AddComponent<attackbuttonscriptlion>();
lion.SideCamera = sideCamera;
lion.MainCamera = mainCamera;
lion.Controls = controls;
lion.AttackButton = attack;
lion.eatbutton = eat;
lion.Player = tiger;
lion.Bars = bars;
lion.Skip = skip;
lion.attack = attack;
lion.sliderhidden = eatBar;
lion.pausebtn = pause;
lion.pauseobj = pausePanel;
lion.slider2 = eatSlider;

var wolfScript = wolf.AddComponent<WolfBehaviour>();
wolfScript.EnemyHuntPos = tiger.transform;
wolfScript.Source = tiger;
wolfScript.Red = wolfBar;
wolfScript.SideCamera = sideCamera;
wolfScript.MainCamera = mainCamera;
wolfScript.Controls = controls;
wolfScript.AttackButton = attack;
wolfScript.Bars = bars;
wolfScript.Skip = skip;

Step(Frame);
Say($"Level2: objective shown; controls {(controls.activeSelf ? "shown" : "hidden")}, gameover panel {(gameover.activeSelf ? "shown" : "hidden")}");
Click(ok);
Step(Frame);
Expect(!objective.activeSelf && controls.activeSelf, "OK to close the objective and bring the controls back");
Say($"Level2: objective OK clicked; controls {(controls.activeSelf ? "shown" : "hidden")}, attack button {(attack.activeSelf ? "shown" : "hidden")}");

// The joystick by touch: a finger on its GUITexture, pushed up, held until the tiger meets the wolf.
var rest = new Vector2(stick.transform.position.x * Screen.width, stick.transform.position.y * Screen.height);
Input.touches = new[] { new Touch { position = rest, phase = TouchPhase.Began } };
Step(Frame);
Input.touches = new[] { new Touch { position = new Vector2(rest.x, rest.y + 60), phase = TouchPhase.Moved } };
Until(() => Distance() < 3, 20, "the tiger to meet the wolf");
float walked = tiger.transform.position.z;
Input.touches = new Touch[0];
Until(() => health.value < 1, 3, "the wolf to bite");
Say($"Level2: the tiger walked {walked:0.0} units to the wolf, which ran at it and bit: health slider {health.value:0.00}, mHealth {StaticVariables.mHealth}");

Click(attack);
Until(() => wolfBar.transform.localScale.x < 0.1f, 1, "the first attack to hit");
Say($"Level2: attack 1 clicked, the tiger plays attackNail in the wolf's trigger: wolf's health bar 0.10 -> {wolfBar.transform.localScale.x:0.00}");
Until(() => false, 5.5f, null); // waits: the wolf's trigger re-arms a hit after 5 s of contact
Click(attack);
Until(() => StaticVariables.NoofAnimalsDied == 1, 1, "the second attack to kill the wolf");
Step(Frame);
Say($"Level2: attack 2 kills the wolf (death, slow motion at time scale {Time.timeScale}); killed count shows {killed.text}");
Until(() => success.activeSelf, 5, "the success screen");
Say($"Level2: success screen shown; saved UnlockedLevels {PlayerPrefs.GetInt("UnlockedLevels")} (winning level 2 opens level 3, open since the first run)");
if (Engine.errors.Count > 0) Stop($"{Engine.errors.Count} script errors (above)");

void Say(string line) => Console.WriteLine(line);

void Expect(bool done, string what)
{
    if (!done) Stop("expected " + what);
}

void Stop(string why)
{
    Say("The play-through stopped: " + why);
    Environment.Exit(1);
}

// Steps frames until the condition holds; after so many seconds it stops the run, unless what is null.
void Until(Func<bool> done, float seconds, string what)
{
    for (float t = 0; !done(); t += Frame)
    {
        if (t >= seconds)
        {
            if (what == null) return;
            Stop("waited in vain for " + what);
        }
        Step(Frame);
    }
}

// One frame; the clock text is printed as it changes.
void Step(float seconds)
{
    Engine.Step(seconds);
    if (clock != null && clock.text != null && clock.text != shown) Say("  clock " + (shown = clock.text));
}

float Distance() => Vector3.Distance(GameObject.Find("Tiger").transform.position, GameObject.Find("Wolf").transform.position);

GameObject Obj(string name, Transform parent = null, string tag = "Untagged")
{
    var go = new GameObject(name) { tag = tag };
    go.transform.parent = parent;
    return go;
}

// The object named "HudCamera": the HUD camera (tagged HUDCamera) with the game's sounds.
void HudCamera()
{
    var hud = Obj("HudCamera", null, "HUDCamera");
    hud.transform.position = new Vector3(0, 0, -10);
    hud.AddComponent<Camera>();
    var audio = hud.AddComponent<AudioListenerScript>();
    foreach (var f in typeof(AudioListenerScript).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        f.SetValue(audio, new AudioClip { name = f.Name, length = 1 });
}

// A HUD button: sprite, box and DialogButton at x, y in front of the HUD camera.
GameObject Button(string name, float x, float y, Transform parent = null)
{
    var go = Obj(name, parent);
    go.transform.localPosition = new Vector3(x, y, 0);
    go.AddComponent<SpriteRenderer>();
    go.AddComponent<BoxCollider>();
    go.AddComponent<DialogButton>();
    return go;
}

// Clips of one length; names ending in "!" loop.
void Clips(GameObject go, float length, params string[] names)
{
    var animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
    foreach (var n in names) animation.AddClip(n.TrimEnd('!'), length, n.EndsWith("!") ? WrapMode.Loop : WrapMode.Once);
}

// The mouse over the button through the HUD camera: pressed for one frame, released the next.
void Click(GameObject button)
{
    var cam = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
    Input.mousePosition = cam.WorldToScreenPoint(button.transform.position);
    Input.mouseButton = true;
    Step(Frame);
    Input.mouseButton = false;
    Step(Frame);
}
