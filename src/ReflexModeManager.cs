/*
 * Runs a timed reflex shooting stage. It waits for the scene's LevelAttributes to load reflex
 * stage data, copies that data into its fields, and adds and configures phase, stopwatch, target
 * and shuriken components on its own GameObject. Each frame it then drives the loop for the
 * current mode, which spawns one target at a time with a random pause between them while the
 * stopwatch times the player. When the target goal is met it packs the elapsed time, awards 0 to 3
 * stars against the gold, silver and bronze limits, formats the score for the phase display and
 * saves it. About two seconds later Update forces the end-level phase.
 */
using UnityEngine;

public class ReflexModeManager : MonoBehaviour
{	
	/// <summary>
	/// The three _GB values share RunReflexGBMode and the last LoadStage branch, while the other
	/// three each have their own loop method.
	/// </summary>
	public enum GameType{
		REFLEX,
		REFLEX_MOVING_HOR,
		REFLEX_MOVING_VERT,
		REFLEX_GB,
		REFLEX_MOVING_HOR_GB,
		REFLEX_MOVING_VERT_GB
	}
	
	public bool gizmosActive;
	
	public ReflexModeLevelData REFLEX_SETTINGS_PREFAB;
	public HoldSettingsFromStage SETTINGS_HOLDER;
	public GameType currentGT;
	bool levelLoaded = false;
	public Material gameBackground;
	
	/// <summary>
	/// Seconds left before the next target may spawn. It starts at 0, so the first target appears
	/// on the first PLAY frame that has no targets on screen.
	/// </summary>
	float spawnDelay = 0f;
	float minSpawnDelay;
	float maxSpawnDelay;
	public bool spawnDelayActive;
	public int targetGoal;
	/// <summary>
	/// These limits are compared directly with the packed playerTime, so a limit of 45 means 45
	/// seconds and a limit of 130 means 1:30.
	/// </summary>
	public float goldTime;
	public float silverTime;
	public float bronzeTime;
	
	/// <summary>
	/// Elapsed time packed as seconds plus minutes times 100, so 1 minute 7.25 seconds is stored as
	/// 107.25.
	/// </summary>
	float playerTime = 0.0f;
	
	public GUISkin modeGUISkin;
	PhaseManager phase_manager;
	public GUISkin phaseSkin;
	public Font phaseFont;
	public Font phaseScoreFont;
	public Color phaseTextColorBack;
	public Color phaseTextColorFront;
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
	public AudioClip countDownTickSnd;
	public AudioClip goTickSnd;
	public AudioClip finishTickSnd;
	public AudioClip goldAchSound;
	
	bool levelFinished = false;
	Stopwatch stop_watch;
	
	public GUISkin stopwatchSkin;
	public Font stopwatchFont;
	public Color stopwatchTextColorBack;
	public Color stopwatchTextColorFront;
	
	TargetManager target_manager;
	public GUISkin targetManagerSkin;
	public Font targetManagerFont;
	public Color targetManTextColorBack;
	public Color targetManTextColorFront;
	public AudioClip shurikenHit_stick;
	
	public Transform targetEffect;
	public Transform[] targets;
	/// <summary>
	/// Not filled from stage data; whatever the inspector holds here is passed to the target
	/// manager for every mode.
	/// </summary>
	public Transform[] obstacles;
	public Transform spawnMap;
	/// <summary>
	/// endLevelDelay counts down from maxEndLevelDelay during FINISH and is refilled on the next
	/// PLAY frame after it has run out, so ENDLEVEL follows about two seconds after the goal is
	/// met.
	/// </summary>
	float maxEndLevelDelay = 2f;
	float endLevelDelay = 2f;
	
	ShurikenManager shuriken_manager;
	public AudioClip throw1; 
	public AudioClip throw2;
	public AudioClip throw3;
	public Transform shuriken;	
	
	void Start (){
		gizmosActive = true;
	}
	
	void Update () {
		if(!levelLoaded){	// SETUP REFLEX LEVEL DATA
			// LoadGame is polled once per frame until it returns true, and no mode runs on the
			// frames before that, including the frame that loads.
			if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().LoadGame(MODE_TYPE.REFLEX)){
				SetupLevel();
				levelLoaded = true;
			}	
			return;
		}
		
		if(currentGT == GameType.REFLEX)
			RunReflexMode();
		else if(currentGT == GameType.REFLEX_MOVING_HOR)
			RunReflex_Moving_Horz();
		else if(currentGT == GameType.REFLEX_MOVING_VERT)
		   RunReflex_Moving_Vert();
		else if(currentGT == GameType.REFLEX_GB || currentGT == GameType.REFLEX_MOVING_HOR_GB || currentGT == GameType.REFLEX_MOVING_VERT_GB)
			RunReflexGBMode();	
		
		// Reasserted every frame once the finish delay has run out, so ENDLEVEL wins over any phase
		// set earlier in the same frame.
		if(levelFinished && endLevelDelay <= 0)
			phase_manager.stage_phase = StagePhase.ENDLEVEL;
	}
	
	/// <summary>
	/// Copies the stage record from LevelAttributes into this manager and maps its objective
	/// one-to-one onto GameType. If no case matches, currentGT keeps its previous value when
	/// LoadStage runs.
	/// </summary>
	public void SetupLevel(){
		ReflexModeLevelData stageData = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().RFX_Stage;
		gameBackground = stageData.background;
		targetGoal = stageData.targetDemand;
		targets = stageData.targets;
		spawnMap = stageData.spawnMap;
		minSpawnDelay = stageData.spawnDelayMin;
		maxSpawnDelay = stageData.spawnDelayMax;
		goldTime = stageData.goldTime;
		silverTime = stageData.silverTime;
		bronzeTime = stageData.bronzeTime;
	
		if(stageData.stageObjective == ObjectiveType_Reflex.REFLEX){
			currentGT = GameType.REFLEX;
			Debug.Log("RFX MODE");
		}else if(stageData.stageObjective == ObjectiveType_Reflex.REFLEX_MOVING_HOR){
			currentGT = GameType.REFLEX_MOVING_HOR;
			Debug.Log("RFX MOV HOR MODE");
		}else if(stageData.stageObjective == ObjectiveType_Reflex.REFLEX_MOVING_VERT){
			currentGT = GameType.REFLEX_MOVING_VERT;
			Debug.Log("RFX MOV VERT MODE");
		}else if(stageData.stageObjective == ObjectiveType_Reflex.REFLEX_GB){
			currentGT = GameType.REFLEX_GB;
			Debug.Log("RFX GB MODE");
		}else if(stageData.stageObjective == ObjectiveType_Reflex.REFLEX_MOVING_HOR_GB){
			currentGT = GameType.REFLEX_MOVING_HOR_GB;
			Debug.Log("RFX GB MOV HOR MODE");
		}else if(stageData.stageObjective == ObjectiveType_Reflex.REFLEX_MOVING_VERT_GB){
			currentGT = GameType.REFLEX_MOVING_VERT_GB;
			Debug.Log("RFX GB MOV VERT MODE");
		}		
		LoadStage(currentGT);
	}
	
	/// <summary>
	/// Every branch calls InitComponents first, because the later steps dereference the components
	/// it creates. Each branch then pushes stage data to the target manager, resets the stopwatch,
	/// disables firing and resets the phase manager. Unlike the others, the plain REFLEX branch
	/// does not call ClearAllTargets.
	/// </summary>
	void LoadStage(GameType gt){
		currentGT = gt;
		
		// Setting up Stage based on GameType
		if(gt == GameType.REFLEX){
			InitComponents();

			phase_manager.modeName = "REFLEX";
			target_manager.targetPrefabs = targets;
			target_manager.obstaclePrefabs = obstacles;
			target_manager.goalTargets = targetGoal;
			target_manager.spawnMap = spawnMap;			
			spawnDelayActive = true;	
			
			// The background is swapped only when the stage supplied a material, and in that case
			// an object named GameplayBackground must exist in the scene.
			if(gameBackground){
				GameObject background = GameObject.Find("GameplayBackground");
				background.renderer.material = gameBackground;
			}
			
			stop_watch.watch_type = WatchType.STOPWATCH;
			stop_watch.ResetStopwatch();
			target_manager.shurikenHitWood_stick = shurikenHit_stick;
			target_manager.ResetTargetsHit();
			shuriken_manager.DeactivateFiring();
			phase_manager.Reset();
			
			levelFinished = false;
		}else if(gt == GameType.REFLEX_MOVING_HOR){
			InitComponents();
			
			phase_manager.modeName = "REFLEX";
			target_manager.targetPrefabs = targets;
			target_manager.obstaclePrefabs = obstacles;
			target_manager.goalTargets = targetGoal;
			target_manager.spawnMap = spawnMap;			
			spawnDelayActive = true;	
			
			if(gameBackground){
				GameObject background = GameObject.Find("GameplayBackground");
				background.renderer.material = gameBackground;
			}
			
			stop_watch.watch_type = WatchType.STOPWATCH;
			stop_watch.ResetStopwatch();
			target_manager.shurikenHitWood_stick = shurikenHit_stick;
			target_manager.ClearAllTargets();
			target_manager.ResetTargetsHit();
			shuriken_manager.DeactivateFiring();
			phase_manager.Reset();	

			levelFinished = false;
		}else if(gt == GameType.REFLEX_MOVING_VERT){
			InitComponents();
			
			phase_manager.modeName = "REFLEX";
			target_manager.targetPrefabs = targets;
			target_manager.obstaclePrefabs = obstacles;
			target_manager.goalTargets = targetGoal;
			target_manager.spawnMap = spawnMap;			
			spawnDelayActive = true;	
			
			if(gameBackground){
				GameObject background = GameObject.Find("GameplayBackground");
				background.renderer.material = gameBackground;
			}
			
			stop_watch.watch_type = WatchType.STOPWATCH;
			stop_watch.ResetStopwatch();
			target_manager.shurikenHitWood_stick = shurikenHit_stick;
			target_manager.ClearAllTargets();
			target_manager.ResetTargetsHit();
			shuriken_manager.DeactivateFiring();
			phase_manager.Reset();
			
			levelFinished = false;
		}else if(gt == GameType.REFLEX_GB || gt == GameType.REFLEX_MOVING_HOR_GB || gt == GameType.REFLEX_MOVING_VERT_GB){
			InitComponents();
			
			phase_manager.modeName = "REFLEX";
			target_manager.targetPrefabs = targets;
			target_manager.obstaclePrefabs = obstacles;
			target_manager.goalTargets = targetGoal;
			target_manager.spawnMap = spawnMap;			
			spawnDelayActive = true;		
			
			if(gameBackground){
				GameObject background = GameObject.Find("GameplayBackground");
				background.renderer.material = gameBackground;
			}
			
			stop_watch.watch_type = WatchType.STOPWATCH;
			stop_watch.ResetStopwatch();
			target_manager.shurikenHitWood_stick = shurikenHit_stick;
			target_manager.ClearAllTargets();
			target_manager.ResetTargetsHit();
			shuriken_manager.DeactivateFiring();
			phase_manager.Reset();
			
			levelFinished = false;
		}
	}
	
	/// <summary>
	/// Each component is added to this GameObject only while its field is still null, so repeated
	/// LoadStage calls reuse the same components. Inspector assets are copied only at creation, so
	/// later edits to these fields do not reach an existing component.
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
			// Settings for String of Stopwatch
			stop_watch.StopwatchSkin = stopwatchSkin;
			stop_watch.StopwatchFont = stopwatchFont;
			stop_watch.stopwatchColorBack = stopwatchTextColorBack;
			stop_watch.stopwatchColorFront = stopwatchTextColorFront;
		}			
		
		// Target Manager
		if(!target_manager){
			target_manager = gameObject.AddComponent<TargetManager>();
			
			target_manager.TargetCounterSkin = targetManagerSkin;
			target_manager.targetCounterFont = targetManagerFont;
			target_manager.tcTextColorBack = targetManTextColorBack;
			target_manager.tcTextColorFront = targetManTextColorFront;
		
			target_manager.targetBurstEffect = targetEffect;
		}	

		// Shuriken Manager
		if(!shuriken_manager){
			shuriken_manager = gameObject.AddComponent<ShurikenManager>();
			shuriken_manager.shurikenPrefab = shuriken;
			shuriken_manager.throwClip1 = throw1;
			shuriken_manager.throwClip2 = throw2;
			shuriken_manager.throwClip3 = throw3;
		}
	}
	
	void RunReflexMode(){
		// Checked every frame, so the phase manager is reactivated whenever it reports inactive.
		if(!phase_manager.IsActive()) // RESTART
			phase_manager.Activate();

		if(phase_manager.stage_phase == StagePhase.PLAY){
			// Refilling here re-arms the finish delay when play resumes after an earlier finish
			// let it run out.
			if(endLevelDelay <= 0f)
					endLevelDelay = maxEndLevelDelay;
			
			if(!stop_watch.IsStopwatchOn())
				stop_watch.StartStopwatch();
			
			if(!shuriken_manager.IsFiringActive())
				shuriken_manager.ActivateFiring();
			
			if(target_manager.TargetsEliminated()){ // TargetsEliminated() forces new target spawn
			
				// With no targets left, the loop either spawns now or waits. Spawning one target
				// starts the watch and draws a new pause, while each frame of the pause stops the
				// watch and subtracts the frame time. For example, a minimum of 0.5 and a maximum
				// of 1.5 may draw 1.0, so the next target appears about one second after the last
				// hit.
				if(spawnDelay <= 0){	
					target_manager.SpawnMapPrefab(1);
					stop_watch.StartStopwatch();

					// The next pause is drawn between minSpawnDelay and maxSpawnDelay.
					spawnDelay = Random.Range(minSpawnDelay, maxSpawnDelay);
				}else{
					stop_watch.StopStopwatch();
					spawnDelay -= 1 * Time.deltaTime;
				}
			}
			
			// Setting FINISH takes the loop out of the PLAY block, so the time capture, the
			// cleanup and Save run once per completion. playerTime must be packed before Save
			// reads it.
			if(target_manager.GoalCompleted()){
				phase_manager.stage_phase = StagePhase.FINISH;
				
				phase_manager.PlayFinishSound();
				playerTime = stop_watch.seconds + (stop_watch.minutes * 100);
				target_manager.ClearAllTargets();
				shuriken_manager.DeactivateFiring();
				
				levelFinished = true;
				
				Save();
			}
		}
	
		// Counts the finish delay down to zero or below, and then Update sees levelFinished with
		// the delay spent and sets ENDLEVEL.
		if(phase_manager.stage_phase == StagePhase.FINISH && endLevelDelay > 0)
				endLevelDelay -= 1 * Time.deltaTime;
		
	}
	
	/// <summary>
	/// The body matches RunReflexMode step for step, so a change to spawning, timing or finishing
	/// must be made in all four loop methods.
	/// </summary>
	void RunReflex_Moving_Horz (){
	if(!phase_manager.IsActive()) // RESTART
			phase_manager.Activate();

		if(phase_manager.stage_phase == StagePhase.PLAY){
			if(endLevelDelay <= 0)
					endLevelDelay = maxEndLevelDelay;
			
			if(!stop_watch.IsStopwatchOn())
				stop_watch.StartStopwatch();
			
			if(!shuriken_manager.IsFiringActive())
				shuriken_manager.ActivateFiring();
			
			if(target_manager.TargetsEliminated()){ // TargetsEliminated() forces new target spawn
			
				if(spawnDelay <= 0){	
					target_manager.SpawnMapPrefab(1);
					stop_watch.StartStopwatch();
					
					spawnDelay = Random.Range(minSpawnDelay, maxSpawnDelay);
				}else{
					stop_watch.StopStopwatch();
					spawnDelay -= 1 * Time.deltaTime;
				}
			}
			
			if(target_manager.GoalCompleted()){
				phase_manager.stage_phase = StagePhase.FINISH;
				
				phase_manager.PlayFinishSound();
				playerTime = stop_watch.seconds + (stop_watch.minutes * 100);
				target_manager.ClearAllTargets();
				shuriken_manager.DeactivateFiring();
				
				levelFinished = true;
				
				Save();
			}
		}
	
		if(phase_manager.stage_phase == StagePhase.FINISH && endLevelDelay > 0)
				endLevelDelay -= 1 * Time.deltaTime;
	}
	
	/// <summary>
	/// Same loop as RunReflexMode; keep it in step with the other three.
	/// </summary>
	void RunReflex_Moving_Vert(){
		if(!phase_manager.IsActive()) // RESTART
			phase_manager.Activate();

		if(phase_manager.stage_phase == StagePhase.PLAY){
			if(endLevelDelay <= 0)
					endLevelDelay = maxEndLevelDelay;
			
			if(!stop_watch.IsStopwatchOn())
				stop_watch.StartStopwatch();
			
			if(!shuriken_manager.IsFiringActive())
				shuriken_manager.ActivateFiring();
			
			if(target_manager.TargetsEliminated()){ // TargetsEliminated() forces new target spawn
			
				if(spawnDelay <= 0){	
					target_manager.SpawnMapPrefab(1);
					stop_watch.StartStopwatch();
					
					spawnDelay = Random.Range(minSpawnDelay, maxSpawnDelay);
				}else{
					stop_watch.StopStopwatch();
					spawnDelay -= 1 * Time.deltaTime;
				}
			}
			
			if(target_manager.GoalCompleted()){
				phase_manager.stage_phase = StagePhase.FINISH;
				
				phase_manager.PlayFinishSound();
				playerTime = stop_watch.seconds + (stop_watch.minutes * 100);
				target_manager.ClearAllTargets();
				shuriken_manager.DeactivateFiring();
				
				levelFinished = true;
				
				Save();
			}
		}
	
		if(phase_manager.stage_phase == StagePhase.FINISH && endLevelDelay > 0)
				endLevelDelay -= 1 * Time.deltaTime;
	}
		
	/// <summary>
	/// Same loop as RunReflexMode, used for all three _GB types.
	/// </summary>
	void RunReflexGBMode(){
		if(!phase_manager.IsActive()) // RESTART
			phase_manager.Activate();

		if(phase_manager.stage_phase == StagePhase.PLAY){
			if(endLevelDelay <= 0)
					endLevelDelay = maxEndLevelDelay;
			
			if(!stop_watch.IsStopwatchOn())
				stop_watch.StartStopwatch();
			
			if(!shuriken_manager.IsFiringActive())
				shuriken_manager.ActivateFiring();
			
			if(target_manager.TargetsEliminated()){ // TargetsEliminated() forces new target spawn
			
				if(spawnDelay <= 0){	
					target_manager.SpawnMapPrefab(1);
					stop_watch.StartStopwatch();
					
					spawnDelay = Random.Range(minSpawnDelay, maxSpawnDelay);
				}else{
					stop_watch.StopStopwatch();
					spawnDelay -= 1 * Time.deltaTime;
				}
			}
			
			if(target_manager.GoalCompleted()){
				phase_manager.stage_phase = StagePhase.FINISH;
				
				phase_manager.PlayFinishSound();
				playerTime = stop_watch.seconds + (stop_watch.minutes * 100);
				target_manager.ClearAllTargets();
				shuriken_manager.DeactivateFiring();
				
				levelFinished = true;
				
				Save();
			}
		}
	
		if(phase_manager.stage_phase == StagePhase.FINISH && endLevelDelay > 0)
				endLevelDelay -= 1 * Time.deltaTime;
	}
		
	/// <summary>
	/// Awards stars by the first limit that the packed time meets. With gold 30, silver 45 and
	/// bronze 60, a time of 40 gives 2 stars and a time of 70 gives 0. Each tier also sets the
	/// phase manager's star count and score text before the score is saved.
	/// </summary>
	void Save (){		
		int starsEarned = 0;
		
		if(currentGT == GameType.REFLEX || currentGT == GameType.REFLEX_MOVING_HOR || currentGT == GameType.REFLEX_MOVING_VERT 
			|| currentGT == GameType.REFLEX_GB|| currentGT == GameType.REFLEX_MOVING_HOR_GB|| currentGT == GameType.REFLEX_MOVING_VERT_GB){	
			if(playerTime <= goldTime) {
				starsEarned = 3;
				phase_manager.shurCount = 3;
				SetScoreText();
			}else if(playerTime <= silverTime && playerTime > goldTime) {
				starsEarned = 2;
				phase_manager.shurCount = 2;
				SetScoreText();
			}else if(playerTime <= bronzeTime && playerTime > silverTime) {
				starsEarned = 1;
				phase_manager.shurCount = 1;
				SetScoreText();
			}else {
				starsEarned = 0;
				phase_manager.shurCount = 0;
				SetScoreText();
			}
			
			Debug.Log(playerTime);
			
			// The save finds its objects by name, while Update finds the settings by tag, so all
			// of them must be present in the scene when the goal is met.
			GameObject.Find("MemoryUtility_X").GetComponent<MemoryManager>().
				SaveScore(GameObject.Find("GAME_SETTINGS_X").GetComponent<LevelAttributes>().CHAPTER, 
					  GameObject.Find("GAME_SETTINGS_X").GetComponent<LevelAttributes>().STAGE, 
					  MODE_TYPE.REFLEX, 
					  playerTime,
					  starsEarned);
		}
	}
	
	/// <summary>
	/// Turns the packed time back into m:ss.ff. For example 107.25 becomes "1:07.25", 205.5
	/// becomes "2:05.50" and 8.5 becomes "0:08.50".
	/// </summary>
	void SetScoreText (){
		// Above 100 the packed value holds whole minutes. Dividing by 100 and flooring gives the
		// minutes, and the remainder modulo 100 gives the seconds.
		if(playerTime > 100){
			// The seconds always show two digits, so exactly 110 gives "1:10.00".
			if(playerTime > 110)
				phase_manager.score = Mathf.Floor(playerTime / 100) + ":" + (playerTime % 100).ToString("00.00");
			else
				phase_manager.score = Mathf.Floor(playerTime / 100) + ":" + (playerTime % 100).ToString("00.00");
		}else if (playerTime > 10){
			// From 10 up to 100 the seconds already have two integer digits, so f2 is enough: 45.5
			// gives "0:45.50".
			phase_manager.score = "0:" + (playerTime).ToString("f2");
		}else
			phase_manager.score = "0:" + (playerTime).ToString("00.00");
		
	}	
}
