using UnityEngine;

using CS.FlickGesture;

/// <summary>
/// Runs a Combo Mode stage: a stopwatch runs until the target quota is hit, and a lower time earns
/// a better medal.
/// </summary>
public class ComboModeManager : MonoBehaviour {
	
	// 1st Level Design
	public enum GameType{SEQ_UP}
	public int targetNumToHit = 1;
	
	public ComboModeLevelData COMBO_SETTINGS_PREFAB;
	public HoldSettingsFromStage SETTINGS_HOLDER;
	public GameType currentGT = GameType.SEQ_UP;
	private bool levelLoaded = false;
	public Material gameBackground;
	public int spawnCount;
	public int targetGoal;
	public float goldTime;
	public float silverTime;
	public float bronzeTime;
	public float playerTime;
	
	public GUISkin modeGUISkin;
	
	// Phase's Manager Module:
	private PhaseManager phase_manager;
	public GUISkin phaseSkin;	// refers to (GUI Style Preset | Mode_ButtonMsgStyle)
	public Font phaseFont;	// to be refered as fontX in the PhasesModule.cs
	public Font phaseScoreFont;
	public Color phaseTextColorBack;
	public Color phaseTextColorFront;
	
	/*----- Textures that needs to pass to Phase Manager-----*/
	
	public Texture2D hudImage;
	public Texture2D pauseImage;
	public Texture2D pauseBGImage;
	public Texture2D pauseGoldImg;
	public Texture2D pauseSilverImg;
	public Texture2D pauseBronzeImg;
	public Texture2D returnImage;
	public Texture2D lvlSummaryImgGold;
	public Texture2D lvlSummaryImgSilver;
	public Texture2D lvlSummaryImgBronze;
	public Texture2D lvlSummaryImgNone;
	public Texture2D goldNinjaStar;
	public Texture2D dojoLiveGlobe;
	public Texture2D loadBGImg;
	public Texture2D loadShurImg;
	
	//SOUNDS
	public AudioClip countDownTickSnd;
	public AudioClip goTickSnd;
	public AudioClip finishTickSnd;
	public AudioClip goldAchSound;
	
	// End ----- Textures that needs to pass to Phase Manager-----
	
	private bool levelFinished;
	private float maxEndLevelDelay = (2); // Set to 2 seconds;
	private float endLevelDelay = (2); // Set to 2 seconds;
	
	// Stopwatch Module:
	private Stopwatch stop_watch;
	
	public GUISkin stopwatchSkin;	// refers to (GUI Style Preset | Mode_ButtonMsgStyle)
	public Font stopwatchFont;	// to be refered as fontX in the PhasesModule.cs
	public Color stopwatchTextColorBack;
	public Color stopwatchTextColorFront;
	
	// Target Manager Module:
	private TargetManager target_manager;
	
	public GUISkin targetManagerSkin;	// refers to (GUI Style Preset | Mode_ButtonMsgStyle)
	public Font targetManagerFont;	// to be refered as fontX in the PhasesModule.cs
	public Color targetManTextColorBack;
	public Color targetManTextColorFront;
	
	public AudioClip shurikenHit_stick;
	public Transform targetEffect;
	public Transform[] targets;
	
	public Transform spawnMap;
	
	// Shuriken Manager Module:
	private ShurikenManager shuriken_manager;
	
	public AudioClip throw1;
	public AudioClip throw2;
	public AudioClip throw3;
	public Transform shuriken;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Level Loading based on Level Attributes prefab:
		if(!levelLoaded)
		{
			LevelAttributes levelAttributes = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>();
			if(levelAttributes.LoadGame(MODE_TYPE.COMBO))
			{
				SetupLevel();
				
				levelLoaded = true;
			}
		}
		else
		{
			// Change UI of ModeGameController accordingly
			if(currentGT == GameType.SEQ_UP)
			{
				RunComboMode1();
			}
			
			if(levelFinished && endLevelDelay <= 0)
			{
				phase_manager.stage_phase = StagePhase.ENDLEVEL;
			}
		}
	}
	
	public void SetupLevel()
	{
		ComboModeLevelData stageData = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CMB_Stage;
		
		gameBackground = stageData.background;
		
		targetGoal = stageData.targetDemand;
		
		targets = stageData.targets;
		
		spawnMap = stageData.spawnMap;
		spawnCount = stageData.spawnCount;
		
		goldTime = stageData.goldTime;
		silverTime = stageData.silverTime;
		bronzeTime = stageData.bronzeTime;
		
		if(stageData.stageObjective == ObjectiveType_Combo.SEQ_UP)
		{
			currentGT = GameType.SEQ_UP;
			Debug.Log("CMB MODE");
		}
		
		LoadStage(currentGT);
	}
	
	void LoadStage(GameType gt)
	{
		currentGT = gt;
		
		// Load Stage Data accordingly
		if(gt == GameType.SEQ_UP)
		{
			InitComponents();
			
			phase_manager.modeName = "COMBO";
			target_manager.shurikenHitWood_stick = shurikenHit_stick;
			
			target_manager.targetPrefabs = targets;
			target_manager.goalTargets = targetGoal;
			target_manager.spawnMap = spawnMap;
			
			if(gameBackground)
			{
				GameObject background = GameObject.Find("GameplayBackground");
				background.renderer.material = gameBackground;
			}
			
			// Reset on every load; TargetManager takes only the target with this number.
			targetNumToHit = 1;
			
			stop_watch.watch_type = WatchType.STOPWATCH;
			// The stopwatch is only reset here. It starts when the phase reaches PLAY, because it
			// is not started at load.
			stop_watch.ResetStopwatch();
			
			target_manager.ClearAllTargets();
			target_manager.ResetTargetsHit();
			
			shuriken_manager.DeactivateFiring();
			phase_manager.Reset();
			
			// Unlike the Chain manager, this does not call Activate during load; RunComboMode1
			// activates the phase manager on its first frame.
			levelFinished = false;
		}
		
	}
	
	void InitComponents()
	{
		// Phase's Manager Module:
		if(!phase_manager)
		{
			phase_manager = gameObject.AddComponent<PhaseManager>();
			phase_manager.SETTINGS_HOLDER = SETTINGS_HOLDER;
			phase_manager.PhaseGUISkin = phaseSkin;
			phase_manager.phaseManagerFont = phaseFont;
			phase_manager.phaseManagerScoreFont = phaseScoreFont;
			phase_manager.msgTextColorBack = phaseTextColorBack;
			phase_manager.msgTextColorFront = phaseTextColorFront;
			
			phase_manager.gameHUDImg = hudImage;
			phase_manager.pauseBtnImg = pauseImage;
			phase_manager.pauseBGImg = pauseBGImage;
			phase_manager.pauseGoldShurIconImg = pauseGoldImg;
			phase_manager.pauseSilverShurIconImg = pauseSilverImg;
			phase_manager.pauseBronzeShurIconImg = pauseBronzeImg;
			phase_manager.returnBtnImg = returnImage;			
			
			phase_manager.levelSummaryImgGold = lvlSummaryImgGold;
			phase_manager.levelSummaryImgSilver = lvlSummaryImgSilver;
			phase_manager.levelSummaryImgBronze = lvlSummaryImgBronze;
			phase_manager.levelSummaryImgNone = lvlSummaryImgNone;
			phase_manager.goldNinjaStarImg = goldNinjaStar;
			phase_manager.dojoLiveGlobeImg = dojoLiveGlobe;
			phase_manager.loadBGImg = loadBGImg;
			phase_manager.loadShurDisp = loadShurImg;
			
			//SOUNDS
			phase_manager.countDownTickSnd = countDownTickSnd;
			phase_manager.goTickSnd = goTickSnd;
			phase_manager.finishTickSnd = finishTickSnd;
			phase_manager.goldAchSound = goldAchSound;
		}
		// END ------ Phase's Manager Module ------
		
		// Stopwatch Module:
		if(!stop_watch)
		{
			stop_watch = gameObject.AddComponent<Stopwatch>();
			stop_watch.StopwatchSkin = stopwatchSkin;
			stop_watch.StopwatchFont = stopwatchFont;
			stop_watch.stopwatchColorBack = stopwatchTextColorBack;
			stop_watch.stopwatchColorFront = stopwatchTextColorFront;
		}
		// END ------ Stopwatch Module ------
		
		// Target Manager Module:
		if(!target_manager)
		{
			target_manager = gameObject.AddComponent<TargetManager>();		
			target_manager.TargetCounterSkin = targetManagerSkin;
			target_manager.targetCounterFont = targetManagerFont;
			target_manager.tcTextColorBack = targetManTextColorBack;
			target_manager.tcTextColorFront = targetManTextColorFront;
			target_manager.targetBurstEffect = targetEffect;
		}
		// END ------ Target Manager Module ------
		
		// Shuriken Manager Module:
		if(!shuriken_manager)
		{
			shuriken_manager = gameObject.AddComponent<ShurikenManager>();
			shuriken_manager.shurikenPrefab = shuriken;
			shuriken_manager.throwClip1 = throw1;
			shuriken_manager.throwClip2 = throw2;
			shuriken_manager.throwClip3 = throw3;
		}
		// END ------ Shuriken Manager Module ------
	}

	
	void RunComboMode1()
	{
		if(!phase_manager.IsActive())
		{
			phase_manager.Activate();
		}
		
		if(phase_manager.stage_phase == StagePhase.PLAY)
		{
			if(endLevelDelay <= 0 && endLevelDelay != maxEndLevelDelay)
			{
				endLevelDelay = maxEndLevelDelay;
			}
			
			// Start stopwatch
			if(!stop_watch.IsStopwatchOn())
			{
				stop_watch.StartStopwatch();
			}
			
			
			// Make sure the player can throw their shurikens:
			if(!shuriken_manager.IsFiringActive())
			{
				shuriken_manager.ActivateFiring();
			}
			
			
			// If target has been destroyed, spawn another one:
			if(target_manager.TargetsEliminated())
			{
				target_manager.SpawnMapPrefab(spawnCount);
			}
			
			// This holds only the seconds value while play runs; minutes are added once the goal
			// is met.
			playerTime = stop_watch.seconds;
			
			// If player reaches the target count, the level is finished:
			if(target_manager.GoalCompleted())
			{
				phase_manager.stage_phase = StagePhase.FINISH;
				phase_manager.PlayFinishSound();
				stop_watch.StopStopwatch();
				
				// Minutes are scaled by 100, not 60, so minutes and seconds read as one number: 1
				// minute 23.5 seconds becomes 123.5. The medal times must be written in the same
				// form.
				playerTime = stop_watch.seconds + (stop_watch.minutes * 100);
				
				target_manager.ClearAllTargets();					
				
				shuriken_manager.DeactivateFiring();
				levelFinished = true;
				
				Save();
			} 
		}
		
		// Delays EndLevel screen until the prompt bar's victory message has time to show;
		if(phase_manager.stage_phase == StagePhase.FINISH && endLevelDelay > 0)
		{
			endLevelDelay -= 1 * Time.deltaTime;
		}
	}
	
	/// <summary>
	/// A lower time is better. The result is gold at or under goldTime, then silver, then bronze,
	/// and otherwise 0.
	/// </summary>
	void Save()
	{
		int shurCount = 0;
		
		if(playerTime <= goldTime)
		{
			shurCount = 3;
			
			phase_manager.shurCount = 3;
			SetScoreText();
		}
		else if(playerTime <= silverTime && playerTime > goldTime)
		{
			shurCount = 2;
			
			phase_manager.shurCount = 2;
			SetScoreText();
		}
		else if(playerTime <= bronzeTime && playerTime > silverTime)
		{
			shurCount = 1;
			
			phase_manager.shurCount = 1;
			SetScoreText();
		}
		else
		{
			shurCount = 0;
			
			phase_manager.shurCount = 0;
			SetScoreText();
		}
		
		Debug.Log(playerTime);
		
		//Save
		GameObject.Find("MemoryUtility_X").GetComponent<MemoryManager>().
			SaveScore(
				GameObject.Find("GAME_SETTINGS_X").GetComponent<LevelAttributes>().CHAPTER,
			    GameObject.Find("GAME_SETTINGS_X").GetComponent<LevelAttributes>().STAGE,
				MODE_TYPE.COMBO,
				playerTime,
				shurCount);
	}
	
	/// <summary>
	/// Formats the time as m:ss.ss from the stopwatch. For seconds under 10 it adds a leading
	/// zero, so 105.2 shows as 1:05.20, 205.2 as 2:05.20 and 7.3 as 0:07.30.
	/// </summary>
	void SetScoreText()
	{
		if(playerTime > 100)
		{
			if(playerTime > 110)
			{
				phase_manager.score = stop_watch.minutes + ":" + stop_watch.seconds.ToString("00.00");
			}
			else
			{
				phase_manager.score = stop_watch.minutes + ":" + stop_watch.seconds.ToString("00.00");
			}
		}
		else if(playerTime > 10)
		{
			phase_manager.score = stop_watch.minutes + ":" + stop_watch.seconds.ToString("00.00");
		}
		else
		{
			phase_manager.score = stop_watch.minutes + ":" + stop_watch.seconds.ToString("00.00");
		}
	}
}
