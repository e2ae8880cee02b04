/*
 * Runs a timed falling-target stage. Each frame, Update polls the scene's LevelAttributes until
 * LoadGame(MODE_TYPE.FALL) succeeds, then runs SetupLevel once to copy the FallModeLevelData
 * values into this object and build its helper components. After that, RunFallMode drives the
 * shared PhaseManager, Stopwatch, TargetManager and ShurikenManager through the PLAY and FINISH
 * phases. Targets spawn on a random delay, and when the countdown expires the hit count is ranked
 * against the gold, silver and bronze targets and saved. After a short delay, Update moves the
 * phase to ENDLEVEL.
 */
using UnityEngine;

public class FallModeManager : MonoBehaviour {
	public bool gizmosActive;
	public FallModeLevelData FALL_SETTINGS_PREFAB;
    public HoldSettingsFromStage SETTINGS_HOLDER;
	
	public enum GameType{
		FALL
	}
	
	public GameType currentGT;
	
	/// <summary>
	/// Stays false until LoadGame reports success, so every frame before that is spent polling the
	/// settings object instead of running the stage.
	/// </summary>
	private bool levelLoaded;
	
	public Material gameBackground;	//! For changing the gameBackground material
	
	//! Spawn Delay Variables
	private float spawnDelay;
	/// <summary>
	/// Bounds for the random seconds between extra spawns, set in SetupLevel from spawnDelayMin and
	/// spawnDelayMax.
	/// </summary>
	private float minSpawnDelay;
    private float maxSpawnDelay;
    public bool spawnDelayActive;
	
	//! TIME LIMIT
	public float stageSeconds;
	public float stageMinutes;
	
	//! TARGET GOALS
	public float goldTarget;
	public float silverTarget;
	public float bronzeTarget;
	
	//! Player Score
	private float playerTarget;
	
	//! FONT EDITOR
	public GUISkin modeGUISkin;
	
	private PhaseManager phase_manager;
	public GUISkin phaseSkin;
	public Font phaseFont;
	public Font phaseScoreFont;
	public Color phaseTextColorBack;
	public Color phaseTextColorFront;
	
	//! ELEMENT IMAGES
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
	
	//! AUDIO
	public AudioClip countDownTickSnd;
	public AudioClip goTickSnd;
	public AudioClip finishTickSnd;
	public AudioClip goldAchSound;
	
	private bool levelFinished;
	/// <summary>
	/// Seconds between reaching FINISH and the switch to ENDLEVEL; RunFallMode refills the delay to
	/// the maximum during PLAY and counts it down during FINISH.
	/// </summary>
	private float maxEndLevelDelay = 2;
	private float endLevelDelay = 2;
	
	
	//! STOPWATCH--------
	private Stopwatch stop_watch;
	public GUISkin stopwatchSkin;
	public Font stopwatchFont;
	public Color stopwatchTextColorBack;
	public Color stopwatchTextColorFront;
	
	//!--END STOPWATCH--------
	
	//! TARGET MANAGER--------
	private TargetManager target_manager;
	public GUISkin targetManagerSkin;
	public Font targetManagerFont;
	public Color targetManTextColorBack;
	public Color targetManTextColorFront;
	public AudioClip shurikenHit_stick;
	public Transform targetEffect;
	public Transform[] targets;
	public Transform[] obstacles;
	
	//! To spawn targets with Temporary Map Only
	public Transform spawnMap;
	public int spawnCount;
	
	//!--END TARGET MANAGER--------
	
	//! SHURIKEN MANAGER--------
	private ShurikenManager shuriken_manager;
	//! SHURIKEN SOUND 
	public AudioClip throw1;
	public AudioClip throw2;
	public AudioClip throw3;
	//! SHURIKEN
	public Transform shuriken;
	//!--END SHURIKEN MANAGER--------
	
	// Use this for initialization
	void Start () {
		gizmosActive = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!levelLoaded){
			// The tagged GameSettings object is looked up again every frame until loading
			// succeeds, so SetupLevel runs exactly once per manager.
			if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().LoadGame(MODE_TYPE.FALL))
			{
				SetupLevel();
				levelLoaded = true;
			}
		}
		else
		{
			if(currentGT == GameType.FALL)
			{
				RunFallMode();
			}
			
			// Waits for the end-level delay after the finish, e.g. 2 seconds counted down by
			// deltaTime, before handing the phase manager to ENDLEVEL.
			if(levelFinished && endLevelDelay <= 0)
			{
				phase_manager.stage_phase= StagePhase.ENDLEVEL;
			}	
		}
	}
	
	public void SetupLevel()
	{
		FallModeLevelData lvlData = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().FL_Stage;
		
		gameBackground = lvlData.background;
		// timeLimit holds minutes in x and seconds in y, so (1, 30) gives a 1:30 countdown.
		stageSeconds = lvlData.timeLimit.y;
		stageMinutes = lvlData.timeLimit.x;
		targets = lvlData.targets;
		
		spawnMap = lvlData.spawnMap;
		
		spawnCount = lvlData.spawnCount;
		minSpawnDelay = lvlData.spawnDelayMin;
		maxSpawnDelay = lvlData.spawnDelayMax;
		
		// Sets the global physics gravity, so every rigidbody in the scene falls with this stage's
		// value, not only the targets.
		Physics.gravity = new Vector3(0,lvlData.gravity,0);
		
		goldTarget = lvlData.goldTarget;
		silverTarget = lvlData.silverTarget;
		bronzeTarget = lvlData.bronzeTarget;
		
		if(lvlData.stageObjective == ObjectiveType_Fall.FALL)
		{
			currentGT = GameType.FALL;
			Debug.Log("FALL MODE");
		}
		
		LoadStage(currentGT);
	}
	
	/// <summary>
	/// InitComponents must run before the rest of this block, because every later line uses the
	/// components it creates.
	/// </summary>
	void LoadStage(GameType gt){
		currentGT = gt;
		if(gt == GameType.FALL)
		{
			InitComponents();
			
			phase_manager.modeName = "FALL";
			
			target_manager.shurikenHitWood_stick = shurikenHit_stick;
			target_manager.targetPrefabs = targets;
			target_manager.obstaclePrefabs = obstacles;
			target_manager.spawnMap = spawnMap;
			spawnDelayActive = true;
			
			if(gameBackground)
			{
				GameObject background =GameObject.Find("GameplayBackground");
				background.renderer.material = gameBackground;
			}
			
			stop_watch.watch_type = WatchType.TIMER;
			// The stage limit is written after ResetTimer, so the timer counts down from the
			// level's minutes and seconds.
			stop_watch.ResetTimer();
			stop_watch.seconds = stageSeconds;
			stop_watch.minutes = stageMinutes;
			
			target_manager.shurikenHitWood_stick = shurikenHit_stick;
							
			target_manager.ClearAllTargets();
			target_manager.ResetTargetsHit();
			
			shuriken_manager.DeactivateFiring();
			
			phase_manager.Reset();
			
			phase_manager.Activate();
			
			levelFinished = false;
		}
	}
	
	
	/// <summary>
	/// Adds each helper component to this GameObject only when it is missing, so a repeated load
	/// reuses the existing ones. Inspector assets are copied only at creation, so changing those
	/// fields later does not reach the components.
	/// </summary>
	void InitComponents(){
		if(!phase_manager){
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
			
			phase_manager.countDownTickSnd = countDownTickSnd;
			phase_manager.goTickSnd = goTickSnd;
			phase_manager.finishTickSnd = finishTickSnd;
			phase_manager.goldAchSound = goldAchSound;
		}
		
		if(!stop_watch){
			stop_watch = gameObject.AddComponent<Stopwatch>();

			stop_watch.StopwatchSkin = stopwatchSkin;
			stop_watch.StopwatchFont = stopwatchFont;
			stop_watch.stopwatchColorBack = stopwatchTextColorBack;
			stop_watch.stopwatchColorFront = stopwatchTextColorFront;
		}
		
		if(!target_manager){
			target_manager = gameObject.AddComponent<TargetManager>();

			target_manager.TargetCounterSkin = targetManagerSkin;
			target_manager.targetCounterFont = targetManagerFont;
			target_manager.tcTextColorBack = targetManTextColorBack;
			target_manager.tcTextColorFront = targetManTextColorFront;
			
			target_manager.targetBurstEffect = targetEffect;
		}
		
		if(!shuriken_manager){
			shuriken_manager = gameObject.AddComponent<ShurikenManager>();

			shuriken_manager.shurikenPrefab = shuriken;
			
			shuriken_manager.throwClip1 = throw1;
			shuriken_manager.throwClip2 = throw2;
			shuriken_manager.throwClip3 = throw3;	
		}
	}
	
	void RunFallMode(){
		
		if(!phase_manager.IsActive()){
			phase_manager.Activate();
		}
		
		if(phase_manager.stage_phase == StagePhase.PLAY)
		{
			// Refills the end delay at the start of play, so FINISH always counts down from
			// maxEndLevelDelay.
			if(endLevelDelay <= 0)
			{
				endLevelDelay = maxEndLevelDelay;
			}
			
			// The TimeExpired check keeps an expired timer from being restarted while the phase is
			// still PLAY.
			if(!stop_watch.IsTimerOn() && !stop_watch.TimeExpired()) //STOPWATCH DOESN'T = ON
			{
				stop_watch.StartTimer();
			}
			
			if(!shuriken_manager.IsFiringActive() ) //SHURIKEN FIRING DOESN'T = ON
			{
				shuriken_manager.ActivateFiring();	
			}
			
			 // When the field is empty, the whole spawn map is placed at once and a new delay is
			 // rolled. Extra spawns below only happen while targets remain alive.
			 if(target_manager.TargetsEliminated())	//IF NO TARGETS ACTIVE, SPAWN TARGETS AND RESET DELAY
			{
				target_manager.SpawnMapPrefab(spawnCount);
				
				spawnDelay = Random.Range(minSpawnDelay, maxSpawnDelay);
			}
			else if(spawnDelay <= 0)	//SPAWN WHILE STILL HAVE TARGETS ACTIVE
			{
				Debug.Log(spawnCount +" SPAWNED");
				
				// With more than one spawn point in use, one falling target spawns at each index
				// from 0 to spawnCount-1. Otherwise a single target spawns at a random child
				// index.
				if(spawnCount>1)
				{
					for(int i = 0; i<spawnCount; i++)
					{
						target_manager.SpawnTargetWithGravity(0,i);
					}	
				}
				else
				{
					if(spawnMap.tag == "SpawnMapFall")
					{
						// Random.Range with int arguments excludes the maximum, so this picks any
						// child from 0 to count-1, while the branch below never picks the last
						// child.
						target_manager.SpawnTargetWithGravity(0, Random.Range(0, spawnMap.GetChildCount()));	
					}
					else
					{
						target_manager.SpawnTargetWithGravity(0, Random.Range(0, spawnMap.GetChildCount()-1));	
					}
				}
				spawnDelay = Random.Range(minSpawnDelay, maxSpawnDelay);
				
			}	
			else
			{
				// Counts down only while targets are alive and the delay has not yet run out.
				spawnDelay -= 1 * Time.deltaTime;	
			}
			
			if (stop_watch.TimeExpired()) {
				
				phase_manager.stage_phase = StagePhase.FINISH;
				phase_manager.PlayFinishSound();
				// The hit count is read before the targets are cleared and before Save, which
				// ranks this value.
				playerTarget = target_manager.targetsHit;
				stop_watch.StopStopwatch();
				
				target_manager.ClearAllTargets();
				
				shuriken_manager.DeactivateFiring();
				levelFinished = true;
				Save();
			}
		}
		
		if(phase_manager.stage_phase == StagePhase.FINISH)
		{
			if(endLevelDelay > 0)
			{
				endLevelDelay -= 1* Time.deltaTime;
			}
		}
	}
	
	/// <summary>
	/// Ranks the hit count from highest tier down. For example, with gold 20, silver 12 and bronze
	/// 5, 14 hits gives 2 stars. Save writes the star count and score text to the phase manager and
	/// stores the score under the chapter and stage read from GAME_SETTINGS_X.
	/// </summary>
	void Save(){
		int sc=0;
		
		if(currentGT == GameType.FALL)
		{
			if(playerTarget >= goldTarget)
			{
				sc = 3;
				phase_manager.shurCount = 3;
				phase_manager.score = playerTarget.ToString();
			}
			else if(playerTarget >= silverTarget && playerTarget < goldTarget)
			{
				sc = 2;
				phase_manager.shurCount = 2;
				phase_manager.score = playerTarget.ToString();
			}
			else if(playerTarget >= bronzeTarget && playerTarget < silverTarget)
			{
				sc = 1;
				phase_manager.shurCount = 1;
				phase_manager.score = playerTarget.ToString();
			}
			else
			{
				sc = 0;
				phase_manager.shurCount = 0;
				phase_manager.score = playerTarget.ToString();
			}
			
			GameObject.Find("MemoryUtility_X").GetComponent<MemoryManager>().SaveScore(GameObject.Find("GAME_SETTINGS_X").GetComponent<LevelAttributes>().CHAPTER,GameObject.Find("GAME_SETTINGS_X").GetComponent<LevelAttributes>().STAGE, MODE_TYPE.FALL, playerTarget, sc);
		}
	}
}
