/*
 * Runs the mix-up game mode frame by frame. It waits until the scene's LevelAttributes reports the
 * mix-up stage loaded, copies that stage's data into its own fields, and attaches and configures
 * phase, stopwatch, target and shuriken components on its own GameObject. While the phase manager
 * is in PLAY, a cycle flips the targets, shuffles random pairs of them, then enables throwing. Too
 * many misses move the phase to FINISH, grade and save the score, and after a short delay force
 * ENDLEVEL. SetupLevel has to run before RunMixupMode, which dereferences the components that
 * LoadStage creates.
 */
using UnityEngine;

public class MixupModeManager : MonoBehaviour {
	#region MixupModeManager
	public enum GameType {
		MIXUP_HZ,
		MIXUP_VT,
		MIXUP_HZVT
	}
	public bool gizmosActive;
	
	public MixupModeLevelData MIXUP_SETTINGS_PREFAB;
	public HoldSettingsFromStage SETTINGS_HOLDER;
	public GameType currentGT = GameType.MIXUP_HZ;
	
	public enum MixupPhase {
		BEGIN,
		MIXING,
		CHOOSE
	}
	public MixupPhase mixPhase;
	bool levelLoaded = false;
	public Material gameBackground;
	public int spawnCount;
	public int missesAllowed;
	public float goldCorrect;
	public float silverCorrect;
	public float bronzeCorrect;
	float playerCorrect;
	public GUISkin modeGUISkin;
	/// <summary>
	/// Each delay pair works the same way: the working value counts down by frame time and is
	/// refilled from its max. endLevelDelay spaces FINISH from ENDLEVEL, and beginDelay is the
	/// pause before the targets flip.
	/// </summary>
	float maxEndLevelDelay = 2.0f;
	float endLevelDelay = 2.0f;
	float beginDelay = 1.0f;
	float maxBeginDelay = 1.0f;

//	Phase
	private PhaseManager phase_manager;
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
	
//	Stopwatch
	private Stopwatch stop_watch;
	public GUISkin stopwatchSkin;
	public Font stopwatchFont;
	public Color stopwatchTextColorBack;
	public Color stopwatchTextColorFront;
	
//	Target Manager
	private TargetManager target_manager;
	public GUISkin targetManagerSkin;
	public Font targetManagerFont;
	public Color targetManTextColorBack;
	public Color targetManTextColorFront;
	public AudioClip shurikenHit_stick;
	public Transform targetEffect;
	public Transform[] targets;
	public Transform[] obstacles;
	public Transform spawnMap;
	/// <summary>
	/// Set once two distinct children have been picked; while it is set, the same pair keeps being
	/// animated each frame instead of a new pair being drawn.
	/// </summary>
	bool targetsToMixSelected = false;
	/// <summary>
	/// The ...toSwap values are child indices of spawnMap, and the ...Spawn values are what
	/// GetSpawnIndex returns for them.
	/// </summary>
	int targetAtoSwap;
	int targetBtoSwap;
	int targetASpawn;
	int targetBSpawn;
	/// <summary>
	/// startNumMixSwaps grows by swapCountIncrement after every mixing round, and numMixSwaps is
	/// that round's countdown copied from it; for example, 3 and 2 give rounds of 3, 5 and 7 swaps.
	/// </summary>
	public int startNumMixSwaps;
	public int numMixSwaps;
	public int swapCountIncrement;
	public int numIncorrect;

	public float swapSpeed;

//	Shuriken
	private ShurikenManager shuriken_manager;
	public AudioClip throw1;
	public AudioClip throw2;
	public AudioClip throw3;
	public Transform shuriken;
	#endregion
	
	void Start() {
		gizmosActive = true;
	}
	
	void Update () {
		// LoadGame is polled every frame until it returns true, so setup runs once, on the first
		// frame the stage data is ready.
		if (levelLoaded == false) {
			if (GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().LoadGame(MODE_TYPE.MIXUP)) {
				SetupLevel();
				levelLoaded = true;
			}
			
		}
		else {
			if (currentGT == GameType.MIXUP_HZ || currentGT == GameType.MIXUP_VT || currentGT == GameType.MIXUP_HZVT) {
				RunMixupMode();
			}
			// Once the finish delay has run out, keeps forcing ENDLEVEL on every later frame, so this
			// overrides any phase change made elsewhere after that.
			if (levelFinished == true && endLevelDelay <= 0) {
				phase_manager.stage_phase = StagePhase.ENDLEVEL;
			}
		}
	}
	
	public void SetupLevel() {
		// The stage data comes from the object tagged GameSettings and overwrites any values set
		// in the inspector.
		MixupModeLevelData data = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MIX_Stage;
		gameBackground = data.background;
		missesAllowed = data.missesAllowed;
		targets = data.targets;
		spawnMap = data.spawnMap;
		spawnCount = data.spawnCount;
		goldCorrect = data.goldCorrect;
		silverCorrect = data.silverCorrect;
		bronzeCorrect = data.bronzeCorrect;
		startNumMixSwaps = data.startNumMixSwaps;
		swapCountIncrement = data.swapCountIncrement;
		swapSpeed = data.swapSpeed;
		numIncorrect = 0;
		// If the objective matches none of the three cases, currentGT keeps its previous value,
		// which is MIXUP_HZ unless changed.
		if (data.stageObjective == ObjectiveType_Mixup.MIXUP_HZ) {
			currentGT = GameType.MIXUP_HZ;
			Debug.Log("MIX MODE");
		}
		else if (data.stageObjective == ObjectiveType_Mixup.MIXUP_VT) {
			currentGT = GameType.MIXUP_VT;
			Debug.Log("MIX MODE");
		}
		else if (data.stageObjective == ObjectiveType_Mixup.MIXUP_HZVT) {
			currentGT = GameType.MIXUP_HZVT;
			Debug.Log("MIX MODE");
		}
		LoadStage(currentGT);
	}
	
//	Setup
	
	void InitComponents () {
		// The null checks make this callable more than once; later LoadStage calls reuse the
		// existing components instead of adding duplicates.
		if (!phase_manager) {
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
		
		if (!stop_watch) {
			stop_watch = gameObject.AddComponent<Stopwatch>();
			stop_watch.StopwatchSkin = stopwatchSkin;
			stop_watch.StopwatchFont = stopwatchFont;
			stop_watch.stopwatchColorBack = stopwatchTextColorBack;
			stop_watch.stopwatchColorFront = stopwatchTextColorFront;
		}
		
		if (!target_manager) {
			target_manager = gameObject.AddComponent<TargetManager>();
			target_manager.TargetCounterSkin = targetManagerSkin;
			target_manager.targetCounterFont = targetManagerFont;
			target_manager.tcTextColorBack = targetManTextColorBack;
			target_manager.tcTextColorFront = targetManTextColorFront;
			target_manager.targetBurstEffect = targetEffect;
		}
		
		if (!shuriken_manager) {
			shuriken_manager = gameObject.AddComponent<ShurikenManager>();
			shuriken_manager.shurikenPrefab = shuriken;
			shuriken_manager.throwClip1 = throw1;
			shuriken_manager.throwClip2 = throw2;
			shuriken_manager.throwClip3 = throw3;
		}
	}
	
	void LoadStage (GameType gt) {
		currentGT = gt;
		if (currentGT == GameType.MIXUP_HZ || currentGT == GameType.MIXUP_VT || currentGT == GameType.MIXUP_HZVT) {
			// This call must precede the lines below, which all dereference the managers it
			// creates.
			InitComponents();
			phase_manager.modeName = "MIX-UP";
			target_manager.targetPrefabs = targets;
			target_manager.obstaclePrefabs = obstacles;
			target_manager.spawnMap = spawnMap;
			// The background material is only replaced when the stage supplies one.
			if (gameBackground) {
				GameObject go = GameObject.Find("GameplayBackground");
				go.renderer.material = gameBackground;
			}
			target_manager.shurikenHitWood_stick = shurikenHit_stick;
			// Resets to a fresh round with no targets, zero hits and misses, and throwing disabled
			// until mixing finishes.
			stop_watch.HideTimer();
			target_manager.ClearAllTargets();
			target_manager.ResetTargetsHit();
			shuriken_manager.DeactivateFiring();
			phase_manager.Reset();
			numIncorrect = 0;
			levelFinished = false;
		}
	}
	
//	Run
	
	void RunMixupMode () {
		if (!phase_manager.IsActive()) {
			phase_manager.Activate();
		}
		
		if (phase_manager.stage_phase == StagePhase.PLAY) {
			// Refilling here gives every FINISH countdown the full delay, even after an earlier
			// level used it up.
			if (endLevelDelay <= 0) {
				endLevelDelay = maxEndLevelDelay;
			}
			// When no targets remain, spawnCount new ones are placed and the mix cycle waits for
			// the next frame.
			if (target_manager.TargetsEliminated()) {
				target_manager.SpawnMapPrefab(spawnCount);
			}
			else {
				switch (mixPhase) {
				case MixupPhase.BEGIN:
					// With missesAllowed at 2, rounds continue at 0, 1 or 2 misses and the level
					// finishes at 3.
					if (numIncorrect <= missesAllowed) {
						if (shuriken_manager.IsFiringActive()) {
							shuriken_manager.DeactivateFiring();
						}
						if (beginDelay > 0) {
							beginDelay -= 1 * Time.deltaTime;
						}
						else {
							target_manager.FlipAllTargets(0);
							targetsToMixSelected = false;
							numMixSwaps = startNumMixSwaps;
							mixPhase = MixupPhase.MIXING;
							beginDelay = maxBeginDelay;
						}
					}
					else if (numIncorrect > missesAllowed) {
						phase_manager.stage_phase = StagePhase.FINISH;
						phase_manager.PlayFinishSound();
						// The hit count is captured before the targets are cleared, because Save
						// grades playerCorrect.
						playerCorrect = target_manager.targetsHit;
						target_manager.ClearAllTargets();
						shuriken_manager.DeactivateFiring();
						levelFinished = true;
						Save();
					}
					break;
				
				case MixupPhase.MIXING:
					if (numMixSwaps > 0) {
						if(!targetsToMixSelected) {
							Debug.Log(target_manager.liveTargets.Count + " TARGET COUNT");
							// The integer Random.Range excludes its upper bound. Equal picks are
							// retried on the next frame, so with fewer than two children no pair
							// is ever chosen.
							targetAtoSwap = Random.Range(0, spawnMap.GetChildCount());
							targetBtoSwap = Random.Range(0, spawnMap.GetChildCount());
							if(targetAtoSwap != targetBtoSwap) {
								targetsToMixSelected = true;
								targetASpawn = target_manager.GetSpawnIndex(targetAtoSwap);
								targetBSpawn = target_manager.GetSpawnIndex(targetBtoSwap);
								Debug.Log (targetAtoSwap + "!!!");
								Debug.Log (targetBtoSwap + "!!!");
								Debug.Log (targetASpawn + "SSS");
								Debug.Log (targetBSpawn + "SSS");
							}
						}
						else {
							if (currentGT == GameType.MIXUP_HZ) {
								// Only the horizontal mode checks for a negative spawn index, and
								// it drops such a pair so that a new one is drawn.
								if (targetASpawn >= 0 && targetBSpawn >= 0) {
									// The swap call repeats every frame with swapSpeed until it
									// returns true; only then does the count drop and a new pair
									// get drawn.
									if(target_manager.TargetSwapHz(targetAtoSwap, targetBtoSwap, targetASpawn, targetBSpawn, swapSpeed)) {
										numMixSwaps--;
										targetsToMixSelected = false;
									}
								}
								else {
									targetsToMixSelected = false;
								}
							}
							else if (currentGT == GameType.MIXUP_VT) {
								if(target_manager.TargetSwapVt(targetAtoSwap, targetBtoSwap, targetASpawn, targetBSpawn, swapSpeed)) {
									numMixSwaps--;
									targetsToMixSelected = false;
								}
							}
							else if (currentGT == GameType.MIXUP_HZVT) {
								Debug.Log(targetAtoSwap);
								Debug.Log(targetBtoSwap);
								if(target_manager.TargetSwapHzVt(targetAtoSwap, targetBtoSwap, targetASpawn, targetBSpawn, swapSpeed)) {
									numMixSwaps--;
									targetsToMixSelected = false;
								}
							}
						}
					}
					else {
						// This block runs once per round, because the phase switches to CHOOSE at
						// its end.
						if (!shuriken_manager.IsFiringActive()) {
							shuriken_manager.ActivateFiring();
						}
						startNumMixSwaps += swapCountIncrement;
						// The speed grows by 5% per round and is capped at 52; for example, 50
						// becomes 52.5 and is clamped to 52.
						if(swapSpeed < 52) {
							swapSpeed *= 1.05f;
						}
						if (swapSpeed > 52) {
							swapSpeed = 52;
						}
						mixPhase = MixupPhase.CHOOSE;
					}
					break;
					
				case MixupPhase.CHOOSE:
					// No transition out of CHOOSE is made in this class, and mixPhase is public.
					break;
				}
			}

			// When BEGIN ended the level this frame, the cycle is rewound so that the next run
			// starts from BEGIN.
			if (phase_manager.stage_phase == StagePhase.FINISH) {
				mixPhase = MixupPhase.BEGIN;
			}
		}
		
		if (phase_manager.stage_phase == StagePhase.FINISH) {
			// After about two seconds of FINISH this reaches zero, which lets Update force
			// ENDLEVEL.
			if(endLevelDelay > 0) {
				endLevelDelay -= 1 * Time.deltaTime;
			}
		}
	}
	
	void Save () {
		int stars = 0;
		
		if (currentGT == GameType.MIXUP_HZ || currentGT == GameType.MIXUP_VT || currentGT == GameType.MIXUP_HZVT) {
			// With gold 10, silver 6 and bronze 3, a playerCorrect of 7 fails the gold test and
			// meets silver, giving 2 stars; below 3 it gives 0.
			if (playerCorrect >= goldCorrect) {
				stars = 3;
				phase_manager.shurCount = 3;
				phase_manager.score = playerCorrect.ToString();
			}
			else if (playerCorrect >= silverCorrect && playerCorrect < goldCorrect) {
				stars = 2;
				phase_manager.shurCount = 2;
				phase_manager.score = playerCorrect.ToString();
			}
			else if (playerCorrect >= bronzeCorrect && playerCorrect < silverCorrect) {
				stars = 1;
				phase_manager.shurCount = 1;
				phase_manager.score = playerCorrect.ToString();
			}
			else {
				stars = 0;
				phase_manager.shurCount = 0;
				phase_manager.score = playerCorrect.ToString();
			}

			Debug.Log(playerCorrect);
			// The save looks up GAME_SETTINGS_X by name, whereas Update finds the settings object
			// by tag, and it passes that object's chapter and stage with the score and stars.
			GameObject.Find("MemoryUtility_X").GetComponent<MemoryManager>().SaveScore(GameObject.Find("GAME_SETTINGS_X")
			                                                                           .GetComponent<LevelAttributes>().CHAPTER, 
			                                                                           GameObject.Find("GAME_SETTINGS_X")
			                                                                           .GetComponent<LevelAttributes>().STAGE, 
			                                                                           MODE_TYPE.MIXUP, playerCorrect, stars);
		}
	}
}
