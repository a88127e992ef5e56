/// <summary>
/// Holds game-wide state in static fields, shared by every scene and script for the life of the
/// process. These include settings flags such as iseffects, the TigerID that TigerTexture reads,
/// the player health mHealth that WolfBehaviour lowers, per-animal health constants, score and
/// level counters, and target coordinates. resetValues restores only the timer to 60, health to
/// 100, the death counter to zero, and the dino, crocodile, tiger, death and pause flags. Score,
/// level, selection and settings fields keep their values.
/// </summary>
public class StaticVariables{
	
	// sound 
	public static bool soundsEnabled = true;
	public static float mHealth = 100.0f;
	public static int gameMode = 2; // INFINITE_MODE
	public static float timeFloat = 60.0f;
	public static int TigerID = 2;
	public static bool iseffects = true;
	public static bool isSound = true;
	public static bool issetting = true;
	
	public static bool isHorseMoving ;
	
	public static int health_level = 100;
	public static int health_level1 = 100;
	public static int health_level_elephent = 500;
	public static int health_level_wolf = 300;
	public static int health_level_deer = 50;
	public static int health_level_horse = 25;
	public static int health_level_tiger = 1000;
	public static int health_level_lion = 1000;
	public static int mScore;
	
	
	public static int runvoice;
	
	public static bool isDinoMoving;
	public static bool isDinoDead;
	public static bool TigerAttack;
	public static bool isDeathAppear;
	public static bool CrocodileHealth;
	public static bool game_Pause;

	
	public static int hidethings;
	
	
	public static bool isJumpButtonPressed;
	public static bool isJumpButton;
	public static int hurdlecrossed;
	public static bool hurdleTouched;
	public static int score;
	public static bool isGameOver;
	public static int currentLevel;
	
	
	// Target position
	public static float xpos;
	public static float ypos;
	public static float zpos;
	

	public static int HorseSelect;
	public static int NoofAnimalsDied;
	public static bool isAttackAppear;
	
	
	void Start() {
		isGameOver = false;
		
	}
	
	
	public static void resetValues(){
		isDinoMoving = false;
		isDinoDead = false;
		CrocodileHealth = false;
		isDeathAppear = false;
		timeFloat = 60.0f;
		NoofAnimalsDied = 0;
		mHealth = 100.0f;
		TigerAttack = false;
		NoofAnimalsDied = 0;
		game_Pause = false;
	}

	
}
