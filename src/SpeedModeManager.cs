using UnityEngine;

public class SpeedModeManager : MonoBehaviour {

    /// <summary>
    /// The stage objective picks the type in SetupLevel, which maps SPEED, SPEED_MOVHZ and
    /// SPEED_MOVVT to these three values.
    /// </summary>
    public enum GameType {
        SPEED,
        SPEED_MOVING_HOR,
        SPEED_MOVING_VERT,
    };

    //PREFAB REF.
    public SpeedModeLevelData SPEED_SETTINGS_PREFAB;

    //GAME INSTRUCTIONS
    public HoldSettingsFromStage SETTINGS_HOLDER;

    //MY CURR GT
    public GameType currentGT = GameType.SPEED;

    //LEVEL BOOL
    private bool levelLoaded = false;

    //BACKGROUND IMG
    public Material gameBackground;

    //MODES VARS

        //SPAWN COUNT
        public int spawnCount;

        //TARGET GOAL
        public int targetGoal;

        //GOLD TIME
        public float goldTime;

        //SILVER TIME
        public float silverTime;

        //BRONZE TIME
        public float bronzeTime;

        //PLAYER TIME
        public float playerTime;

    /// <COMPONENTS>

        //COMPONENTS INSPECTOR VARS

        //MODE COMP
        public GUISkin modeGUISkin;

        //PHASE COMP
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
        private bool levelFinished = false;

        //STOPWATCH COMP
        private Stopwatch stop_watch;
        public GUISkin stopwatchSkin;
        public Font stopwatchFont;
        public Color stopwatchTextColorBack;
        public Color stopwatchTextColorFront;

        //TARGET MANAGER
        private TargetManager target_manager;
        public GUISkin targetManagerSkin;
        public Font targetManagerFont;
        public Color targetManTextColorBack;
        public Color targetManTextColorFront;
        public AudioClip shurikenHit_stick;
        public Transform targetEffect;
        public Transform[] targets;
        public Transform spawnMap;

        //SHURIKEN MANAGER
        private ShurikenManager shuriken_manager;
        public AudioClip throw1;
        public AudioClip throw2;
        public AudioClip throw3;
        public Transform shuriken;
    /// </COMPONENTS>
    //OTHER
    private float maxEndLevelDelay = 2.0f;
    /// <summary>
    /// Starts at the full delay, so the first play phase does not reset it.
    /// </summary>
    private float endLevelDelay = 2.0f;

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {

        //NEED TO WAIT FOR LEVEL TO LOAD
        if (!levelLoaded)
        {
            // LoadGame is polled every frame until it reports true. SetupLevel then runs exactly
            // once, because levelLoaded stays true from then on.
            if (GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().LoadGame(MODE_TYPE.SPEED))
            {
                this.SetupLevel();
                levelLoaded = true;
            }
        }
        else
        {
            //RUN THE GAME
            if (currentGT == GameType.SPEED)
            {
                this.RunSpeedMode();
            }
            else if (currentGT == GameType.SPEED_MOVING_HOR)
            {
                this.RunSpeed_Moving_Horz();
            }
            else if(currentGT == GameType.SPEED_MOVING_VERT)
            {
                this.RunSpeed_Moving_Vert();
            }

            //FINISH LVL STUFF
            if (levelFinished && endLevelDelay <= 0)
            {
                //INITIATE END LVL SEQUENCE
                phase_manager.stage_phase = StagePhase.ENDLEVEL;
            }
        }
	}

    //SETUP LEVEL
    public void SetupLevel()
    {
        //UPDATE REFERENCES HERE
        SpeedModeLevelData stage_parameters = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().SPD_Stage;
        gameBackground = stage_parameters.background;
        targetGoal = stage_parameters.targetDemand;
        targets = stage_parameters.targets;
        spawnMap = stage_parameters.spawnMap;
        spawnCount = stage_parameters.spawnCount;

        goldTime = stage_parameters.goldTime;
        silverTime = stage_parameters.silverTime;
        bronzeTime = stage_parameters.bronzeTime;

        // If the objective matches none of these values, currentGT keeps its earlier value, which
        // is SPEED unless the inspector set something else.
        if (stage_parameters.stageObjective == ObjectiveType_Speed.SPEED)
        {
            currentGT = GameType.SPEED;
            Debug.Log("SPD MODE");
        }
        else if(stage_parameters.stageObjective == ObjectiveType_Speed.SPEED_MOVHZ)
        {
            currentGT = GameType.SPEED_MOVING_HOR;
            Debug.Log("SPD MOV HZ MODE");
        }
        else if(stage_parameters.stageObjective == ObjectiveType_Speed.SPEED_MOVVT)
        {
            currentGT = GameType.SPEED_MOVING_VERT;
            Debug.Log("SPD MOV VT MODE");
        }

        // LoadStage receives the type just chosen and writes it back to currentGT.
        this.LoadStage(currentGT);                           
    }
    

    //LOAD STAGE
    private void LoadStage(GameType gt)
    {
        //LOAD GAME TYPE
        this.currentGT = gt;

        //LOAD DEFAULT GT
        if (gt == GameType.SPEED)
        {
            //INSTANTIATE AND SET COMPONENTS
            this.InitComponents();

            //LOAD MODE NAME ON PHASE SCRN
            this.phase_manager.modeName = "SPEED";             

            //SET TARGET MAN VARS
            this.target_manager.shurikenHitWood_stick = this.shurikenHit_stick;
            this.target_manager.targetPrefabs = this.targets;
            this.target_manager.goalTargets = targetGoal;
            this.target_manager.spawnMap = this.spawnMap;

            //SET BACKGROUND
            if (gameBackground)
            {
                //FIND GAMEBACKGROUND OBJ
                GameObject bg = GameObject.Find("GameplayBackground");
                bg.renderer.material = gameBackground;
            }

            //RESET STOPWATCH
            this.stop_watch.watch_type = WatchType.STOPWATCH;
            this.stop_watch.ResetStopwatch();

            //CLEAR ALL TARGETS STILL ACTIVE
            this.target_manager.ClearAllTargets();

            //RESET TARGET COUNT TO ZERO
            this.target_manager.ResetTargetsHit();

            //DEACTIVATE FIRING IN SHURIKEN MANAGER
            this.shuriken_manager.DeactivateFiring();

            //ACTIVATE PHASE MANAGER (ON PHASE PRE-GAME)
            this.phase_manager.Reset();

            //RESET LEVEL FINISHED
            this.levelFinished = false;
        
        }
        else if(gt == GameType.SPEED_MOVING_HOR)
        {
            //INSTANTIATE AND SET COMPONENTS
            this.InitComponents();

            //LOAD MODE NAME ON PHASE SCRN
            this.phase_manager.modeName = "SPEED";             

            //SET TARGET MAN VARS
            this.target_manager.shurikenHitWood_stick = shurikenHit_stick;
            this.target_manager.targetPrefabs = this.targets;
            this.target_manager.goalTargets = targetGoal;
            this.target_manager.spawnMap = this.spawnMap;

            //SPAWN TARGETS ON MAP
            this.target_manager.SpawnMapPrefab(spawnCount);

            //SET BACKGROUND
            if (gameBackground)
            {
                //FIND GAMEBACKGROUND OBJ
                GameObject bg = GameObject.Find("GameplayBackground");
                bg.renderer.material = gameBackground;
            }

            //RESET STOPWATCH
            this.stop_watch.watch_type = WatchType.STOPWATCH;
            this.stop_watch.ResetStopwatch();

            //CLEAR ALL TARGETS STILL ACTIVE
            this.target_manager.ClearAllTargets();

            //RESET TARGET COUNT TO ZERO
            this.target_manager.ResetTargetsHit();

            //DEACTIVATE FIRING IN SHURIKEN MANAGER
            this.shuriken_manager.DeactivateFiring();

            //ACTIVATE PHASE MANAGER (ON PHASE PRE-GAME)
            this.phase_manager.Reset();

            //RESET LEVEL FINISHED
            this.levelFinished = false;
        }
        else if(gt == GameType.SPEED_MOVING_VERT)
        {
            //INSTANTIATE AND SET COMPONENTS
            this.InitComponents();

            //LOAD MODE NAME ON PHASE SCRN
            this.phase_manager.modeName = "SPEED";             

            //SET TARGET MAN VARS
            this.target_manager.shurikenHitWood_stick = shurikenHit_stick;
            this.target_manager.targetPrefabs = this.targets;
            this.target_manager.goalTargets = targetGoal;
            this.target_manager.spawnMap = this.spawnMap;

            //SPAWN TARGETS ON MAP
            this.target_manager.SpawnMapPrefab(spawnCount);

            //SET BACKGROUND
            if (gameBackground)
            {
                //FIND GAMEBACKGROUND OBJ
                GameObject bg = GameObject.Find("GameplayBackground");
                bg.renderer.material = gameBackground;
            }

            //RESET STOPWATCH
            this.stop_watch.watch_type = WatchType.STOPWATCH;
            this.stop_watch.ResetStopwatch();

            //CLEAR ALL TARGETS STILL ACTIVE
            this.target_manager.ClearAllTargets();

            //RESET TARGET COUNT TO ZERO
            this.target_manager.ResetTargetsHit();

            //DEACTIVATE FIRING IN SHURIKEN MANAGER
            this.shuriken_manager.DeactivateFiring();

            //ACTIVATE PHASE MANAGER (ON PHASE PRE-GAME)
            this.phase_manager.Reset();

            //RESET LEVEL FINISHED
            this.levelFinished = false;
        }
        
    }

    //FOR INITIALIZATION (AT VERY FIRST STATE)
    private void InitComponents()
    {
        //PHASE MANAGER
        if (!phase_manager)
        {
            // AddComponent puts the manager on this same GameObject, so its lifetime follows this
            // object.
            this.phase_manager = this.gameObject.AddComponent<PhaseManager>();

            //PASS REFERENCES
            this.phase_manager.SETTINGS_HOLDER = this.SETTINGS_HOLDER;
            this.phase_manager.PhaseGUISkin = this.phaseSkin;
            this.phase_manager.phaseManagerFont = this.phaseFont;
            this.phase_manager.phaseManagerScoreFont = this.phaseScoreFont;
            this.phase_manager.msgTextColorBack = this.phaseTextColorBack;
            this.phase_manager.msgTextColorFront = this.phaseTextColorFront;
            this.phase_manager.gameHUDImg = this.hudImage;
            this.phase_manager.pauseBtnImg = this.pauseImage;
            this.phase_manager.pauseBGImg = this.pauseBGImage;
            this.phase_manager.pauseGoldShurIconImg = this.pauseGoldImg;
            this.phase_manager.pauseSilverShurIconImg = this.pauseSilverImg;
            this.phase_manager.pauseBronzeShurIconImg = this.pauseBronzeImg;
            this.phase_manager.returnBtnImg = this.returnImage;
            this.phase_manager.levelSummaryImgGold = this.lvlSummaryImgGold;
            this.phase_manager.levelSummaryImgSilver = this.lvlSummaryImgSilver;
            this.phase_manager.levelSummaryImgBronze = this.lvlSummaryImgBronze;
            this.phase_manager.levelSummaryImgNone = this.lvlSummaryImgNone;
            this.phase_manager.goldNinjaStarImg = this.goldNinjaStar;
            this.phase_manager.dojoLiveGlobeImg = this.dojoLiveGlobe;
            this.phase_manager.loadBGImg = this.loadBGImg;
            this.phase_manager.loadShurDisp = this.loadShurImg;
            this.phase_manager.countDownTickSnd = this.countDownTickSnd;
            this.phase_manager.goTickSnd = this.goTickSnd;
            this.phase_manager.finishTickSnd = this.finishTickSnd;
            this.phase_manager.goldAchSound = this.goldAchSound;
        }

        //STOPWATCH
        if (!stop_watch)
        {
            this.stop_watch = this.gameObject.AddComponent<Stopwatch>();

            //PASS REFERENCES
            this.stop_watch.StopwatchSkin = this.stopwatchSkin;
            this.stop_watch.StopwatchFont = this.stopwatchFont;
            this.stop_watch.stopwatchColorBack = this.stopwatchTextColorBack;
            this.stop_watch.stopwatchColorFront = this.stopwatchTextColorFront;
        }

        //TARGET MANAGER
        if (!target_manager)
        {
            this.target_manager = this.gameObject.AddComponent<TargetManager>();

            //PASS REFERENCES
            this.target_manager.TargetCounterSkin = this.targetManagerSkin;
            this.target_manager.targetCounterFont = this.targetManagerFont;
            this.target_manager.tcTextColorBack = this.targetManTextColorBack;
            this.target_manager.tcTextColorFront = this.targetManTextColorFront;
            this.target_manager.targetBurstEffect = this.targetEffect;
        }

        //SHURIKEN MANAGER
        if (!shuriken_manager)
        {
            this.shuriken_manager = this.gameObject.AddComponent<ShurikenManager>();

            //PASS REFERENCES
            this.shuriken_manager.shurikenPrefab = this.shuriken;
            this.shuriken_manager.throwClip1 = this.throw1;
            this.shuriken_manager.throwClip2 = this.throw2;
            this.shuriken_manager.throwClip3 = this.throw3;
        }
    }

    /// <MODE_SCRIPTS>
    //BASIC SPEED MODE
    private void RunSpeedMode()
    {
        //KICK OFF!
        if (!phase_manager.IsActive())
        {
            phase_manager.Activate();
        }

        //GAMEMODE SCRIPT
        if (phase_manager.stage_phase == StagePhase.PLAY)
        {
            // Puts the end-of-level countdown back to its full value once a new play phase begins,
            // after an earlier finish drained it. The second check never fails here because
            // maxEndLevelDelay is never changed.
            if (endLevelDelay <= 0 && endLevelDelay != maxEndLevelDelay)
            {
                endLevelDelay = maxEndLevelDelay;
            }

            //TURN ON STOPWATCH
            if (!stop_watch.IsStopwatchOn())
            {
                stop_watch.StartStopwatch();
            }
            //START FIRING
            if (!shuriken_manager.IsFiringActive())
            {
                shuriken_manager.ActivateFiring();
            }
        
            //CHECK TARGETS ELIMINATED, SPAWN NEW ONES
            if (target_manager.TargetsEliminated())
            {
                // Spawns a new batch only after the current one is cleared. spawnCount sets the
                // batch size, and the goal is reached through repeated batches.
                target_manager.SpawnMapPrefab(this.spawnCount);
            }

            //UPDATE CURRENT PLAYER TIME
            this.playerTime = stop_watch.seconds;

            //CHECK GOAL COMPLETED
            if (target_manager.GoalCompleted())
            {
                //END LEVEL CONDITIONS        
                phase_manager.stage_phase = StagePhase.FINISH;
                phase_manager.PlayFinishSound();
                stop_watch.StopStopwatch();
                // Packs minutes and seconds into one number, minutes times 100 plus seconds, so 1
                // minute 5.5 seconds gives 105.5. Save and SetScoreText read playerTime in this
                // packed form, and the medal limits are compared against it.
                playerTime = stop_watch.seconds + (stop_watch.minutes * 100);

                //CLEAR ALL TARGETS
                target_manager.ClearAllTargets();

                //DISABLE FIRING
                shuriken_manager.DeactivateFiring();

                levelFinished = true;

                //LVL COMPLETE
                Save();
            }
        }

        if(phase_manager.stage_phase == StagePhase.FINISH)
        {
            // Counts the delay down in real seconds once the level is finished; Update moves on
            // to ENDLEVEL when it reaches zero.
            if (endLevelDelay > 0)
            {
                endLevelDelay -= 1.0f * Time.deltaTime;
            }
        }
    }

    //MODE 2 - TARGETS MOVE HORIZONTALLY
    private void RunSpeed_Moving_Horz()
    {
        //KICK OFF!
        if (!phase_manager.IsActive())
        {
            phase_manager.Activate();
        }

        //GAMEMODE SCRIPT
        if (phase_manager.stage_phase == StagePhase.PLAY)
        {
            if (endLevelDelay <= 0 && endLevelDelay != maxEndLevelDelay)
            {
                endLevelDelay = maxEndLevelDelay;
            }

            //TURN ON STOPWATCH
            if (!stop_watch.IsStopwatchOn())
            {
                stop_watch.StartStopwatch();
            }
            //START FIRING
            if (!shuriken_manager.IsFiringActive())
            {
                shuriken_manager.ActivateFiring();
            }
        
            //CHECK TARGETS ELIMINATED, SPAWN NEW ONES
            if (target_manager.TargetsEliminated())
            {
                 // Four moving targets per wave. The first argument is always 0, and the second is
                 // one of 0, 5, 2 or 7.
                 target_manager.SpawnTargetHorzMovement(0,0);
                 target_manager.SpawnTargetHorzMovement(0,5);
                 target_manager.SpawnTargetHorzMovement(0,2);
                 target_manager.SpawnTargetHorzMovement(0,7);
            }

            //CHECK GOAL COMPLETED
            if (target_manager.GoalCompleted())
            {
                //END LEVEL CONDITIONS
                phase_manager.stage_phase = StagePhase.FINISH;
                phase_manager.PlayFinishSound();
                stop_watch.StopStopwatch();

                // Packed as minutes times 100 plus seconds, as in the plain mode.
                playerTime = stop_watch.seconds + (stop_watch.minutes * 100);

                //CLEAR ALL TARGETS
                target_manager.ClearAllTargets();

                //DISABLE FIRING
                shuriken_manager.DeactivateFiring();

                levelFinished = true;

                //LVL COMPLETE
                Save();
            }
        }

        //AFTER END LEVEL
        if (phase_manager.stage_phase == StagePhase.FINISH)
        {
            if (endLevelDelay > 0)
            {
                endLevelDelay -= 1.0f * Time.deltaTime;
            }
        }
    }

    //MODE 3 - TARGETS MOVE VERTICALLY
    private void RunSpeed_Moving_Vert()
    {
        //KICK OFF!
        if (!phase_manager.IsActive())
        {
            phase_manager.Activate();
        }

        //GAMEMODE SCRIPT
        if (phase_manager.stage_phase == StagePhase.PLAY)
        {
            if (endLevelDelay <= 0 && endLevelDelay != maxEndLevelDelay)
            {
                endLevelDelay = maxEndLevelDelay;
            }

            //TURN ON STOPWATCH
            if (!stop_watch.IsStopwatchOn())
            {
                stop_watch.StartStopwatch();
            }
            //START FIRING
            if (!shuriken_manager.IsFiringActive())
            {
                shuriken_manager.ActivateFiring();
            }
        
            //CHECK TARGETS ELIMINATED, SPAWN NEW ONES
            if (target_manager.TargetsEliminated())
            {
                // Same four-target wave as the horizontal mode, but with vertical movement.
                target_manager.SpawnTargetVertMovement(0, 0);
                target_manager.SpawnTargetVertMovement(0, 5);
                target_manager.SpawnTargetVertMovement(0, 2);
                target_manager.SpawnTargetVertMovement(0, 7);
            }

            //CHECK GOAL COMPLETED
            if (target_manager.GoalCompleted())
            {
                //END LEVEL CONDITIONS
                phase_manager.stage_phase = StagePhase.FINISH;
                phase_manager.PlayFinishSound();
                stop_watch.StopStopwatch();
                // Packed as minutes times 100 plus seconds, as in the plain mode.
                playerTime = stop_watch.seconds + (stop_watch.minutes * 100);

                //CLEAR ALL TARGETS
                target_manager.ClearAllTargets();

                //DISABLE FIRING
                shuriken_manager.DeactivateFiring();

                levelFinished = true;

                //LVL COMPLETE
                Save();
            }
        }

        //AFTER END LEVEL
        if (phase_manager.stage_phase == StagePhase.FINISH)
        {
            if (endLevelDelay > 0)
            {
                endLevelDelay -= 1.0f * Time.deltaTime;
            }
        }
    }

    /// </MODE_SCRIPTS>

    //SAVE DATA
    private void Save()
    {
        // 3 means gold, 2 silver, 1 bronze and 0 none. The same count goes to the phase screen and
        // into the save.
        int shurNum = 0;

        //CHECK CURRENT STAGE AND SEE IF PLAYER TIME MEETS CRITERIA
        if (playerTime <= goldTime)
        {
            shurNum = 3;                                  
            phase_manager.shurCount = 3;
            SetScoreText();
        }
        else if (playerTime <= silverTime && playerTime > goldTime)
        {
            shurNum = 2;                                
            phase_manager.shurCount = 2;
            SetScoreText();
        }
        else if (playerTime <= bronzeTime && playerTime > silverTime)
        {
            shurNum = 1;
            phase_manager.shurCount = 1;
            SetScoreText();
        }
        else
        {
            shurNum = 0;
            phase_manager.shurCount = 0;
            SetScoreText();
        }

        Debug.Log(playerTime);

        //SAVE DATA
        GameObject.Find("MemoryUtility_X").GetComponent<MemoryManager>().SaveScore(GameObject.Find("GAME_SETTINGS_X").GetComponent<LevelAttributes>().CHAPTER, GameObject.Find("GAME_SETTINGS_X").GetComponent<LevelAttributes>().STAGE, MODE_TYPE.SPEED, playerTime, shurNum);
    }

    private void SetScoreText()
    {
        // playerTime above 100 means at least one minute in the packed form. The seconds always
        // show two digits, e.g. 103.25 shows as 1:03.25 and 205.5 as 2:05.50.
        if(playerTime > 100)
        {
            if (playerTime > 110)
            {
                // The minutes and seconds come straight from the stopwatch, not from playerTime.
                // The text can therefore differ from the saved value in modes that did not pack
                // it.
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
