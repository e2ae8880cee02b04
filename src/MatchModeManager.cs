/*
 * Runs a stage where the player must hit a set number of targets as quickly as possible. Update
 * polls the scene's LevelAttributes until LoadGame(MODE_TYPE.MATCH) succeeds, then runs SetupLevel
 * once to copy the MatchModeLevelData values and build the shared helper components.
 * RunMatchingMode counts time upward with the Stopwatch and refills the spawn map whenever it is
 * cleared. It finishes as soon as the TargetManager reports its goal completed. Save ranks the
 * elapsed time against the gold, silver and bronze times, where lower is better, and stores it.
 * Update then moves the phase to ENDLEVEL after the end delay.
 */
using UnityEngine;

public class MatchModeManager : MonoBehaviour {
	public bool gizmosActive;
	public MatchModeLevelData MATCH_SETTINGS_PREFAB;
    public HoldSettingsFromStage SETTINGS_HOLDER;
	
	public enum GameType{
		MATCHING
	}
	
	public GameType currentGT;
	
	private bool firstSpawn = true;
	/// <summary>
	/// Stays false until LoadGame reports success, so every frame before that is spent polling the
	/// settings object.
	/// </summary>
	private bool levelLoaded;
	
	//! Background
	public Material gameBackground;	//! For changing the gameBackground material
	
	public int targetMapSelection;
	private Vector3[] targetMapReference;
	
	//! Matching Case --- 
	public int spawnCount;
	public int targetGoal_match;
	public float goldTime;
	public float silverTime;
	public float bronzeTime;
	
	//! Player Score
	private float playerTime;
	
	//! FONT EDITOR
	public GUISkin modeGUISkin;
	
	public int numColorsToSpawn;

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
	private float maxEndLevelDelay = 2;
	/// <summary>
	/// Seconds between reaching FINISH and the switch to ENDLEVEL; the delay is refilled during
	/// PLAY and counted down during FINISH.
	/// </summary>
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
	public Transform[] targets;	//! Prefab to spawn
	public Transform[] obstacles;	//! Prefab to spawn
	
	//! To spawn targets with Temporary Map Only
    public Transform spawnMap;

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
			if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().LoadGame(MODE_TYPE.MATCH))
			{
				SetupLevel();
				levelLoaded = true;
			}
		}
		else
		{
			if(currentGT == GameType.MATCHING)
			{
				RunMatchingMode();
			}
			
			// Waits out the end delay after the goal is met before handing the phase manager to
			// ENDLEVEL.
			if(levelFinished && endLevelDelay <= 0)
			{
				phase_manager.stage_phase= StagePhase.ENDLEVEL;
			}
	
		}	 
		
	}
	
	public void SetupLevel()
	{
		MatchModeLevelData lvlData = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MCH_Stage;
		
		gameBackground = lvlData.background;
		targetGoal_match = lvlData.targetDemand_match;
		targets = lvlData.targets;
		spawnMap = lvlData.spawnMap;
		spawnCount = lvlData.spawnCount;
		goldTime = lvlData.goldTime;
		silverTime = lvlData.silverTime;
		bronzeTime = lvlData.bronzeTime;
		numColorsToSpawn = lvlData.numColors;
		
		if(lvlData.stageObjective == ObjectiveType_Match.MATCHING)
		{
			currentGT = GameType.MATCHING;
			Debug.Log("MATCH MODE");
		}
		
		LoadStage(currentGT);
	}
	
	void LoadStage(GameType gt){
		currentGT = gt;
		if(gt == GameType.MATCHING)
		{
			// InitComponents runs first because every later line uses the components it creates.
			InitComponents();
			
			phase_manager.modeName = "MATCH";
			
			target_manager.targetPrefabs = targets;
			target_manager.obstaclePrefabs = obstacles;
			
			// The TargetManager's goal count decides when GoalCompleted becomes true, which ends
			// the stage.
			target_manager.goalTargets = targetGoal_match;
			target_manager.spawnMap = spawnMap;
			
			if(gameBackground)
			{
				GameObject background =GameObject.Find("GameplayBackground");
				background.renderer.material = gameBackground;
			}
			
			// STOPWATCH mode counts up from zero, and the elapsed time becomes the score.
			stop_watch.watch_type = WatchType.STOPWATCH;
			stop_watch.ShowTimer();
			stop_watch.ResetStopwatch();
			
			target_manager.shurikenHitWood_stick = shurikenHit_stick;
							
			target_manager.ResetTargetsHit();
			
			shuriken_manager.DeactivateFiring();
			
			// Unlike fall mode, the phase manager is not activated here. RunMatchingMode activates
			// it on the first frame it finds it inactive.
			phase_manager.Reset();
			firstSpawn = true;
			
			levelFinished = false;
		}
	}
	
	
	/// <summary>
	/// Adds each helper component only when missing, so repeated loads reuse them. Inspector assets
	/// are copied only when a component is created.
	/// </summary>
	void InitComponents(){
		if(!phase_manager){
			phase_manager = gameObject.AddComponent<PhaseManager>();
			
			//! Controls
			phase_manager.SETTINGS_HOLDER = SETTINGS_HOLDER;
			
			
			phase_manager.PhaseGUISkin = phaseSkin;
			phase_manager.phaseManagerFont = phaseFont;
			phase_manager.phaseManagerScoreFont = phaseScoreFont;
			phase_manager.msgTextColorBack = phaseTextColorBack;
			phase_manager.msgTextColorFront = phaseTextColorFront;
			
			//! HUD ELEMENTS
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
	
	void RunMatchingMode(){
		
		if(!phase_manager.IsActive()){
			phase_manager.Activate();
		}
		
		if(phase_manager.stage_phase == StagePhase.PLAY)
		{
			// Refills the end delay during play, so FINISH always counts down from
			// maxEndLevelDelay.
			if(endLevelDelay <= 0)
			{
				endLevelDelay = maxEndLevelDelay;
			}
			
			if(!stop_watch.IsStopwatchOn()) //STOPWATCH DOESN'T = ON
			{
				stop_watch.StartStopwatch();
			}
			
			if(!shuriken_manager.IsFiringActive() ) //SHURIKEN FIRING DOESN'T = ON
			{
				shuriken_manager.ActivateFiring();	
			}
			Debug.Log(target_manager.liveTargets.Count);
			// The map is refilled only after every live target is gone, and never once the goal is
			// met, so no new wave appears on the finishing frame.
			if(target_manager.TargetsEliminated() && !target_manager.GoalCompleted())	//IF NO TARGETS ACTIVE AND GOAL NOT MET, SPAWN TARGETS
			{
				target_manager.SpawnMapPrefab(spawnCount);
			}
			
			if (target_manager.GoalCompleted()) {
				
				phase_manager.stage_phase = StagePhase.FINISH;
				phase_manager.PlayFinishSound();
				stop_watch.StopStopwatch();
				
				target_manager.EmptyAllTargets();

				// Packs the stopped time as minutes times 100 plus seconds, e.g. 2 minutes 5.5
				// seconds gives 205.5.
				playerTime = stop_watch.seconds + stop_watch.minutes * 100f;
				
				shuriken_manager.DeactivateFiring();
				levelFinished = true;
				firstSpawn = true;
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
	/// A shorter time ranks higher, and the thresholds are compared directly with the packed
	/// playerTime. For example, with gold 45, silver 100 and bronze 130, a time of 1:10 (110) gets
	/// 1 star.
	/// </summary>
	void Save(){
		int sc=0;
		
		if(currentGT == GameType.MATCHING)
		{
			if(playerTime <= goldTime)
			{
				sc = 3;
				phase_manager.shurCount = 3;
				SetScoreText();
			}
			else if(playerTime <= silverTime && playerTime > goldTime)
			{
				sc = 2;
				phase_manager.shurCount = 2;
				SetScoreText();
			}
			else if(playerTime <= bronzeTime && playerTime > silverTime)
			{
				sc = 1;
				phase_manager.shurCount = 1;
				SetScoreText();
			}
			else
			{
				sc = 0;
				phase_manager.shurCount = 0;
				SetScoreText();
			}
			
			Debug.Log(playerTime);
			GameObject.Find("MemoryUtility_X").GetComponent<MemoryManager>().SaveScore(GameObject.Find("GAME_SETTINGS_X").GetComponent<LevelAttributes>().CHAPTER,GameObject.Find("GAME_SETTINGS_X").GetComponent<LevelAttributes>().STAGE, MODE_TYPE.MATCH, playerTime, sc);
		}
	}
	
	/// <summary>
	/// Turns the packed time back into minutes:seconds text. For example, 123.45 gives
	/// floor(1.2345)=1 and 123.45%100=23.45, so the text is 1:23.45.
	/// </summary>
	void SetScoreText(){
		if(playerTime > 100)
		{
			if(playerTime>110)
			{
				phase_manager.score = Mathf.Floor(playerTime/100)+":"+(playerTime%100).ToString("00.00");
			}
			else
			{
				phase_manager.score = Mathf.Floor(playerTime/100)+":"+(playerTime%100).ToString("00.00");	
			}
		}
		else if(playerTime>10)
		{
			// For times between 10 and 100 seconds, e.g. 45.5 becomes 0:45.50.
			phase_manager.score = "0:"+playerTime.ToString("f2");
		}
		else
		{
			// The 00.00 format pads single-digit seconds, so 7.2 becomes 0:07.20.
			phase_manager.score = "0:"+playerTime.ToString("00.00");
		}
	}
}
