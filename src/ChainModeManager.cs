using UnityEngine;

using CS.FlickGesture;

/// <summary>
/// Runs a Chain Mode stage: it builds its helper components at runtime, counts down the stage time
/// and scores the longest chain of hits against gold, silver and bronze thresholds.
/// </summary>
public class ChainModeManager : MonoBehaviour {
	
	// 1st Level Design
	public bool gizmosActive;
	public enum GameType{CHAIN, CHAIN_MOVING_HOR, CHAIN_MOVING_VERT}
	public ChainModeLevelData CHAIN_SETTINGS_PREFAB;
	public HoldSettingsFromStage SETTINGS_HOLDER;
	public GameType currentGT = GameType.CHAIN;
	private bool levelLoaded = false;
	public Material gameBackground;
	public int spawnCount;
	public float stageSeconds;
	public float stageMinutes;
	public float goldTarget;
	public float silverTarget;
	public float bronzeTarget;
	public float playerTarget;
	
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
	public Transform[] obstacles;
	
	public Transform spawnMap;
	
	// Shuriken Manager Module:
	private ShurikenManager shuriken_manager;
	
	public AudioClip throw1;
	public AudioClip throw2;
	public AudioClip throw3;
	public Transform shuriken;
	
	// Use this for initialization
	void Start () {
		
		gizmosActive = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Level Loading based on Level Attributes prefab:
		if(!levelLoaded)
		{
			// This polls every frame until LoadGame reports that the Chain stage is ready, so
			// setup can happen some frames after the scene starts.
			LevelAttributes levelAttributes = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>();
			if(levelAttributes.LoadGame(MODE_TYPE.CHAIN))
			{
				SetupLevel();
				
				// Set only after SetupLevel, so a frame that throws during setup tries again on
				// the next frame.
				levelLoaded = true;
			}
		}
		else
		{
			// Change UI of ModeGameController accordingly
			if(currentGT == GameType.CHAIN)
			{
				RunChainMode();
			}
			else if(currentGT == GameType.CHAIN_MOVING_HOR)
			{
				RunChain_Moving_Horz();
			}
			else if(currentGT == GameType.CHAIN_MOVING_VERT)
			{
				RunChain_Moving_Vert();
			}
			
			// This is checked after the mode step, which counts the finish delay down, so FINISH
			// stays on screen for endLevelDelay seconds before ENDLEVEL.
			if(levelFinished && endLevelDelay <= 0)
			{
				phase_manager.stage_phase = StagePhase.ENDLEVEL;
			}
		}
	}
	
	/// <summary>
	/// Copies the stage data into this manager and then loads the stage. If the objective matches
	/// none of the three cases, currentGT keeps its earlier value.
	/// </summary>
	public void SetupLevel()
	{
		ChainModeLevelData stageData = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHN_Stage;
		
		gameBackground = stageData.background;
		
		stageSeconds = stageData.timeLimit.y;
		stageMinutes = stageData.timeLimit.x;
		
		targets = stageData.targets;
		
		spawnMap = stageData.spawnMap;
		spawnCount = stageData.spawnCount;
		
		goldTarget = stageData.goldTarget;
		silverTarget = stageData.silverTarget;
		bronzeTarget = stageData.bronzeTarget;
		
		if(stageData.stageObjective == ObjectiveType_Chain.CHAIN)
		{
			currentGT = GameType.CHAIN;
			Debug.Log("CHN MODE");
		}
		else if(stageData.stageObjective == ObjectiveType_Chain.CHAIN_MOVHZ)
		{
			currentGT = GameType.CHAIN_MOVING_HOR;
			Debug.Log("CHN MOV HOR MODE");
		}
		else if(stageData.stageObjective == ObjectiveType_Chain.CHAIN_MOVVT)
		{
			currentGT = GameType.CHAIN_MOVING_VERT;
			Debug.Log("CHN  MOV VT MODE");
		}
		
		LoadStage(currentGT);
	}
	
	
	/// <summary>
	/// The three branches differ only in how targets are placed: the moving modes call
	/// SpawnMapPrefab before ClearAllTargets, while plain CHAIN does its first spawn from
	/// RunChainMode during PLAY.
	/// </summary>
	void LoadStage(GameType gt)
	{
		currentGT = gt;
		
		// Load Stage Data accordingly
		if(gt == GameType.CHAIN)
		{
			// This must come first, because every line after it uses the helper components it
			// creates.
			InitComponents();

			phase_manager.modeName = "CHAIN";
			target_manager.shurikenHitWood_stick = shurikenHit_stick;
			
			target_manager.targetPrefabs = targets;
			target_manager.obstaclePrefabs = obstacles;
			target_manager.spawnMap = spawnMap;
			
			if(gameBackground)
			{
				// GameplayBackground must exist in the scene; Find returns null otherwise.
				GameObject background = GameObject.Find("GameplayBackground");
				background.renderer.material = gameBackground;
			}
			
			
			stop_watch.watch_type = WatchType.TIMER;
			// The timer is reset before the stage minutes and seconds are written, so the reset
			// cannot overwrite the new limits.
			stop_watch.ResetTimer();
			stop_watch.seconds = stageSeconds;
			stop_watch.minutes = stageMinutes;
			
			target_manager.ClearAllTargets();
			target_manager.ResetTargetsHit();
			
			shuriken_manager.DeactivateFiring();
			phase_manager.Reset();
			
			phase_manager.Activate();
			
			levelFinished = false;
		}
		else if(gt == GameType.CHAIN_MOVING_HOR)
		{
			InitComponents();
			
			phase_manager.modeName = "CHAIN";
			target_manager.shurikenHitWood_stick = shurikenHit_stick;
			
			target_manager.targetPrefabs = targets;
			target_manager.obstaclePrefabs = obstacles;
			target_manager.spawnMap = spawnMap;
			
			target_manager.SpawnMapPrefab(spawnCount);
			
			if(gameBackground)
			{
				GameObject background = GameObject.Find("GameplayBackground");
				background.renderer.material = gameBackground;
			}
			
			
			stop_watch.watch_type = WatchType.TIMER;
			stop_watch.ResetTimer();
			stop_watch.seconds = stageSeconds;
			stop_watch.minutes = stageMinutes;
			
			target_manager.ClearAllTargets();
			target_manager.ResetTargetsHit();
			
			shuriken_manager.DeactivateFiring();
			phase_manager.Reset();
			
			phase_manager.Activate();
			
			levelFinished = false;
		}
		else if(gt == GameType.CHAIN_MOVING_VERT)
		{
			InitComponents();
			
			phase_manager.modeName = "CHAIN";
			target_manager.shurikenHitWood_stick = shurikenHit_stick;
			
			target_manager.targetPrefabs = targets;
			target_manager.obstaclePrefabs = obstacles;
			target_manager.spawnMap = spawnMap;
			
			target_manager.SpawnMapPrefab(spawnCount);
			
			if(gameBackground)
			{
				GameObject background = GameObject.Find("GameplayBackground");
				background.renderer.material = gameBackground;
			}
			
			
			stop_watch.watch_type = WatchType.TIMER;
			stop_watch.ResetTimer();
			stop_watch.seconds = stageSeconds;
			stop_watch.minutes = stageMinutes;
			
			target_manager.ClearAllTargets();
			target_manager.ResetTargetsHit();
			
			shuriken_manager.DeactivateFiring();
			phase_manager.Reset();
			
			phase_manager.Activate();
			
			levelFinished = false;
		}
	}
	
	/// <summary>
	/// Each helper is added to this GameObject only once. The null checks make repeated LoadStage
	/// calls reuse the existing components and leave their settings as they are.
	/// </summary>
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
	
	/// <summary>
	/// Runs once per frame for plain CHAIN stages, with phases handled in the order READY, then
	/// PLAY, then FINISH.
	/// </summary>
	void RunChainMode()
	{
		if(!phase_manager.IsActive())
		{
			phase_manager.Activate();
		}
		
		if(phase_manager.stage_phase == StagePhase.READY)
		{
			// The best chain is cleared during READY so that a run scores only chains made inside
			// this stage.
			target_manager.ResetMaxChain();
		}
		
		if(phase_manager.stage_phase == StagePhase.PLAY)
		{
			// Refills the finish delay when a new play period starts, after an earlier finish has
			// used it up.
			if(endLevelDelay <= 0)
			{
				endLevelDelay = maxEndLevelDelay;
			}
			
			// Start timer
			if(!stop_watch.IsTimerOn() && !stop_watch.TimeExpired())
			{
				stop_watch.StartTimer();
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
			
			
			// When time expires, the longest chain becomes the player's score:
			if(stop_watch.TimeExpired())
			{
				phase_manager.stage_phase = StagePhase.FINISH;
				phase_manager.PlayFinishSound();
				target_manager.ClearAllTargets();
				
				// The score is the longest chain reached, not the total number of hits.
				playerTarget = target_manager.maxChain;
				
				shuriken_manager.DeactivateFiring();
				levelFinished = true;
				// The phase is set to FINISH before saving, so no frame after this one takes the
				// PLAY branch again.
				Save();
			}
			
			
			
		}
		
		// Delays EndLevel screen until the prompt bar's victory message has time to show;
		if(phase_manager.stage_phase == StagePhase.FINISH && endLevelDelay > 0)
		{
			endLevelDelay -= 1 * Time.deltaTime;
		}
	}
	
	void RunChain_Moving_Horz()
	{
		if(!phase_manager.IsActive())
		{
			phase_manager.Activate();
		}
		
		if(phase_manager.stage_phase == StagePhase.READY)
		{
			target_manager.ResetMaxChain();
		}
		
		if(phase_manager.stage_phase == StagePhase.PLAY)
		{
			// The second condition can never be false here, because a value of 0 or less can never
			// equal maxEndLevelDelay of 2.
			if(endLevelDelay <= 0 && endLevelDelay != maxEndLevelDelay)
			{
				endLevelDelay = maxEndLevelDelay;
			}
			
			// Start timer
			if(!stop_watch.IsTimerOn() && !stop_watch.TimeExpired())
			{
				stop_watch.StartTimer();
			}
			
			
			// Make sure the player can throw their shurikens:
			if(!shuriken_manager.IsFiringActive())
			{
				shuriken_manager.ActivateFiring();
			}
			
			
			// If target has been destroyed, spawn another one:
			if(target_manager.TargetsEliminated())
			{
				// Each wave is four horizontally moving targets; the second argument is a position
				// value and the first is a delay of 0.
				target_manager.SpawnTargetHorzMovement(0, 0);//(delayTime, Transform.magnitude of position)
				target_manager.SpawnTargetHorzMovement(0, 5);//(delayTime, Transform.magnitude of position)
				target_manager.SpawnTargetHorzMovement(0, 2);//(delayTime, Transform.magnitude of position)
				target_manager.SpawnTargetHorzMovement(0, 7);//(delayTime, Transform.magnitude of position)
				
			}
			
			// When time expires, the longest chain becomes the player's score:
			if(stop_watch.TimeExpired())
			{
				phase_manager.stage_phase = StagePhase.FINISH;
				phase_manager.PlayFinishSound();
				target_manager.ClearAllTargets();
				
				playerTarget = target_manager.maxChain;
				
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
	
	void RunChain_Moving_Vert()
	{
		if(!phase_manager.IsActive())
		{
			phase_manager.Activate();
		}
		
		if(phase_manager.stage_phase == StagePhase.READY)
		{
			target_manager.ResetMaxChain();
		}
		
		if(phase_manager.stage_phase == StagePhase.PLAY)
		{
			if(endLevelDelay <= 0 && endLevelDelay != maxEndLevelDelay)
			{
				endLevelDelay = maxEndLevelDelay;
			}
			
			// Start timer
			if(!stop_watch.IsTimerOn() && !stop_watch.TimeExpired())
			{
				stop_watch.StartTimer();
			}
			
			
			// Make sure the player can throw their shurikens:
			if(!shuriken_manager.IsFiringActive())
			{
				shuriken_manager.ActivateFiring();
			}
			
			
			// If target has been destroyed, spawn another one:
			if(target_manager.TargetsEliminated())
			{
				// Only a spawnCount of 4 or 6 spawns anything here; any other value leaves the
				// board empty after the first clear.
				if(spawnCount == 4)
				{
					target_manager.SpawnTargetVertMovement(0, 0);//(delayTime, Transform.magnitude of position)
					target_manager.SpawnTargetVertMovement(0, 5);//(delayTime, Transform.magnitude of position)
					target_manager.SpawnTargetVertMovement(0, 2);//(delayTime, Transform.magnitude of position)
					target_manager.SpawnTargetVertMovement(0, 7);//(delayTime, Transform.magnitude of position)
				}
				else if(spawnCount == 6)
				{
					target_manager.SpawnTargetVertMovement(0, 0);//(delayTime, Transform.magnitude of position)
					target_manager.SpawnTargetVertMovement(0, 7);//(delayTime, Transform.magnitude of position)
					target_manager.SpawnTargetVertMovement(0, 2);//(delayTime, Transform.magnitude of position)
					target_manager.SpawnTargetVertMovement(0, 9);//(delayTime, Transform.magnitude of position)
					target_manager.SpawnTargetVertMovement(0, 4);//(delayTime, Transform.magnitude of position)
					target_manager.SpawnTargetVertMovement(0, 11);//(delayTime, Transform.magnitude of position)
				}
			}
			
			
			
			// When time expires, the longest chain becomes the player's score:
			if(stop_watch.TimeExpired())
			{
				phase_manager.stage_phase = StagePhase.FINISH;
				phase_manager.PlayFinishSound();
				target_manager.ClearAllTargets();
				
				playerTarget = target_manager.maxChain;
				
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
	/// Gives 3, 2, 1 or 0 shuriken by comparing the score to the thresholds, highest tier first. A
	/// score equal to a threshold earns that tier; for example, with gold 10 and silver 6, a score
	/// of 6 gets 2.
	/// </summary>
	void Save()
	{
		int shurCount = 0;
		
		if(playerTarget >= goldTarget)
		{
			shurCount = 3;
			
			phase_manager.shurCount = 3;
			phase_manager.score = playerTarget.ToString();
		}
		else if(playerTarget >= silverTarget && playerTarget < goldTarget)
		{
			shurCount = 2;
			
			phase_manager.shurCount = 2;
			phase_manager.score = playerTarget.ToString();
		}
		else if(playerTarget >= bronzeTarget && playerTarget < silverTarget)
		{
			shurCount = 1;
			
			phase_manager.shurCount = 1;
			phase_manager.score = playerTarget.ToString();
		}
		else
		{
			shurCount = 0;
			
			phase_manager.shurCount = 0;
			phase_manager.score = playerTarget.ToString();
		}
		
		Debug.Log(playerTarget);
		
		//Save
		GameObject.Find("MemoryUtility_X").GetComponent<MemoryManager>().
			SaveScore(
				GameObject.Find("GAME_SETTINGS_X").GetComponent<LevelAttributes>().CHAPTER,
			    GameObject.Find("GAME_SETTINGS_X").GetComponent<LevelAttributes>().STAGE,
				MODE_TYPE.CHAIN,
				playerTarget,
				shurCount);
	}
}
