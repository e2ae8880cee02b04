/*
 * Runs a stage's opening sequence and draws every IMGUI overlay for the stage. Update moves
 * stage_phase from READY through COUNTDOWN and GO to PLAY, but only after Activate has been called
 * and the START button has set userReady. Its sounds all play through one shared AudioSource, and
 * it turns the Escape key into either closing the tutorial or toggling pause. OnGUI picks a layout
 * from LevelAttributes.CHAPTER (1 and above, 0, or -1) and from isPaused and stage_phase. It then
 * draws the running HUD through DrawRunningGUI, a pause screen, or an end-of-stage screen with
 * navigation buttons. Every rectangle is written for an 800x480 layout and scaled to the real
 * screen by FormatRect just before drawing, while pausing works by setting Time.timeScale, which
 * also freezes the countdown timers because they subtract the scaled Time.deltaTime.
 */
using UnityEngine;


/// <summary>
/// Expects an AudioSource, a Stopwatch and a TargetManager on the same GameObject. It looks up the
/// objects tagged GameSettings, GameMode and MainCamera by tag on each use, so each must exist in
/// the scene whenever the code path that reads it runs.
/// </summary>
public class PhaseManager : MonoBehaviour
{
	/**
	* This class handles the phase of a stage.
    **/
    
	//active state
	bool active = false;

    //HOLDER OF SETTINGS FOR STAGES
    public HoldSettingsFromStage SETTINGS_HOLDER;
	
	//stage phase
	public StagePhase stage_phase = StagePhase.READY;
	float readyDelay = 2.0f; //wait for the player to touch the screen before starting countdown
	/// <summary>
	/// Set only by the START button in DrawRunningGUI and read by the READY case in Update; Reset
	/// leaves its value as it is.
	/// </summary>
	bool userReady = false; //whether or not the user has touched/activated the screen for ready phase
	
	/// <summary>
	/// Counts down in scaled seconds, and Mathf.Floor of it is the digit on screen, so starting at
	/// 3.99 the player sees "3" for about the first second. Update leaves COUNTDOWN once the value
	/// is 1.1 or less, roughly 2.89 unpaused seconds after the countdown begins.
	/// </summary>
	float countdownTimer = 3.99f; //3-2-1-go countdown
	
	/// <summary>
	/// Decreased by scaled Time.deltaTime in the GO case; once it reaches 0 or less the phase
	/// becomes PLAY, so GO! stays up for about half a second of unpaused time.
	/// </summary>
	float goDelay = 0.5f; //show GO! text for a bit

    //END-LEVEL (Shuriken Count)
    public int shurCount = 0;
	
	//Phase Manager GUI
    public GUISkin PhaseGUISkin; //for fonts
    Rect gameHUDRect;
    public Texture2D gameHUDImg;

	//pause
	public Rect pauseBtnRect;
	public Texture2D pauseBtnImg;
    public Texture2D returnBtnImg;
    /// <summary>
    /// Mirrors Time.timeScale: the TogglePause overloads set it true at 0 and false at 1, and OnGUI
    /// reads it to choose between the running HUD and the pause screen.
    /// </summary>
    public bool isPaused = false;
    
    /// <summary>
    /// Full 800x480 reference canvas set in Start; the pause and end screens derive their panels
    /// from its width and height, so their layout follows it if it changes.
    /// </summary>
    Rect pauseBGRect;
	public Texture2D pauseBGImg; //transparent black background
    Rect pauseShurIconRect;
    /// <summary>
    /// Drawn beside the three medal thresholds on both the pause table and the READY table of
    /// campaign stages.
    /// </summary>
    public Texture2D pauseGoldShurIconImg, pauseSilverShurIconImg, pauseBronzeShurIconImg;
	
	//phase msg
	public Font phaseManagerFont; //msg font type
    public Font phaseManagerScoreFont; // '' score text
    /// <summary>
    /// Two-colour shadow effect: each message is drawn first in this back colour, then again in the
    /// front colour offset by 2 or 4 reference pixels, so the front copy sits over a shadow.
    /// </summary>
    public Color msgTextColorBack;
    public Color msgTextColorFront;

	/// <summary>
	/// Reference-space rectangles for the phase messages; Start fills them and FormatRect scales
	/// them at draw time.
	/// </summary>
	Rect modeNameRect;
    /// <summary>
    /// Drawn on the READY screen only when it is not null.
    /// </summary>
    public string modeName;
    /// <summary>
    /// Position of the HIGHSCORE heading on the chapter -1 READY screen; the stored score itself is
    /// drawn 50 reference units lower.
    /// </summary>
    Rect highscoreMsgRect;
	
	Rect countdownMsgRect;
	
	Rect goMsgRect;

	/// <summary>
	/// Used both for the FINISH phase message and for the FINISH heading on every end screen.
	/// </summary>
	Rect finishMsgRect;
	
	/// <summary>
	/// Medal panel on the end screens; its bottom fifth also holds the score string.
	/// </summary>
	Rect levelSummaryRect;
    /// <summary>
    /// On the campaign end screen shurCount picks one of these: 0 none, 1 bronze, 2 silver, 3 gold.
    /// The training and chapter -1 end screens always draw the gold one.
    /// </summary>
    public Texture2D levelSummaryImgGold, levelSummaryImgSilver, levelSummaryImgBronze, levelSummaryImgNone;
    Texture2D levelSummaryImg;

    //score for endlevel
    public string score = "";
    /// <summary>
    /// Drawn once per earned shuriken on the campaign end screen, at reference x 475, 550 and 625.
    /// </summary>
    public Texture2D goldNinjaStarImg; //shows up on endlevel gui (gold=3,silver=2,bronze=1,none=0)

    //isTone score
    public Texture2D dojoLiveGlobeImg;
    
    //GAME MENU
    Rect loadBGRect;
    /// <summary>
    /// loadBGImg also serves as the backdrop for the threshold tables, the end-screen box and the
    /// loading overlay.
    /// </summary>
    public Texture2D loadBGImg, loadShurDisp;
    /// <summary>
    /// Set when a button starts a scene load and never cleared here, so the LOADING overlay is
    /// drawn on top of everything for every later OnGUI call of this object.
    /// </summary>
    bool isLoading = false;

    //AUDIO
    AudioSource phaseAudioSource;
    /// <summary>
    /// All three clips share phaseAudioSource, so starting one cuts off whichever was playing.
    /// </summary>
    public AudioClip countDownTickSnd, goTickSnd, finishTickSnd;
    /// <summary>
    /// Limits the gold sound to one play per object lifetime; nothing in this class clears it,
    /// Reset included.
    /// </summary>
    bool goldPlayed = false;
    public AudioClip goldAchSound; //when finish and gold is achieved //play once

    //TUTORIAL -- referenced by MainCamera tag
    TutorialMenu tutorialsScript = null;//access to tutorial gui
    #region codes

    //--------------------------------

    // Use this for initialization
    void Start()
    {
        // All layout rects are in 800x480 reference units. pauseBtnRect is public, so this line
        // replaces any value set in the Inspector.
        pauseBtnRect = new Rect(25.0f, 40.0f, 100.0f, 96.0f);
        // Matches the reference canvas exactly, so FormatRect turns it into the whole screen.
        pauseBGRect = new Rect(0f, 0f, 800f, 480f);
        modeNameRect = new Rect(0f, 40f, 800f, 120f);
        highscoreMsgRect = new Rect(0f, 200f, 800f, 120f);
        countdownMsgRect = new Rect(0f, 168f, 800f, 120f);
        goMsgRect = new Rect(0f, 240f, 800f, 120f);
        finishMsgRect = new Rect(0f, 9.6f, 800f, 120f);
        levelSummaryRect = new Rect(200f, 144f, 200f, 312f);
        loadBGRect = new Rect(300f, 144f, 280f, 192f);

        // Every sound in this class goes through this one source. Without an AudioSource on this
        // GameObject, the Play calls in Update and OnGUI have nothing to act on.
        phaseAudioSource = gameObject.GetComponent<AudioSource>();
        
        //prevent device from sleeping due to inactivity
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// Runs the timed phase machine only while active, then handles Escape whether or not active is
    /// set, so pausing and closing the tutorial also work before Activate.
    /// </summary>
    void Update()
    {
        //sequential production of game phase
        if (active)
        {
            // Each frame handles only the current phase; a phase change made here takes effect in
            // the next frame's switch.
            switch (stage_phase)
            {
                case StagePhase.READY:
                    // The first countdown tick plays here as the phase changes, with
                    // countdownTimer still at 3.99.
                    if (userReady)
                    {
                        phaseAudioSource.clip = countDownTickSnd;
                        phaseAudioSource.Play();
                        stage_phase = StagePhase.COUNTDOWN; //start 3-2-1 countdown
                    }
                    break;

                case StagePhase.COUNTDOWN:
                    // The countdown runs while the timer is above 1.1. From 3.99 with no pause
                    // that is about 2.89 seconds, during which Floor shows 3, then 2, then 1.
                    if (countdownTimer > 1.1)
                    {
                        // Time.deltaTime is scaled by Time.timeScale, so while paused (timeScale
                        // 0) the timer does not move.
                        countdownTimer -= 1.0f * Time.deltaTime;
                        // The 3.05 to 3.0 window catches the moment just before the shown digit
                        // drops from 3 to 2. The window can span several frames, so the isPlaying
                        // check keeps the tick from restarting on each of them.
                        if (countdownTimer <= 3.05 && countdownTimer >= 3.0f)
                        {
                            phaseAudioSource.clip = countDownTickSnd;
                            if (!phaseAudioSource.isPlaying)
                                phaseAudioSource.Play();
                        }
                        else if (countdownTimer <= 2.05 && countdownTimer >= 2.0f)
                        {
                            // Same tick for the 2.05 to 2.0 window, just before the digit changes
                            // from 2 to 1.
                            if (!phaseAudioSource.isPlaying)
                            {
                                phaseAudioSource.clip = countDownTickSnd;
                                phaseAudioSource.Play();
                            }
                        }
                    }
                    else
                    {
                        // At 1.1 or below, the GO sound replaces the tick and plays
                        // unconditionally; the next frame then runs the GO case.
                        phaseAudioSource.clip = goTickSnd;
                        phaseAudioSource.Play();
                        stage_phase = StagePhase.GO; //show GO! message
                    }
                    break;
                
                case StagePhase.GO:
                    // Counts the GO! display time down. With 60 frames per second and no pause,
                    // that is about 30 frames.
                    if (goDelay > 0.0f)
                    {
                        goDelay -= 1.0f * Time.deltaTime;
                    }
                    else
                    {
                        // goDelay is not restored here; only Reset sets it back to 0.5, so a
                        // second pass through GO without Reset goes straight to PLAY.
                        stage_phase = StagePhase.PLAY; //start playing with active controller
                    }
                    break;
                
                // No timed work for PLAY or FINISH; nothing in this class moves stage_phase beyond
                // PLAY, and the field is public.
                case StagePhase.PLAY:
                
                    break;
                
                case StagePhase.FINISH:
                
                    break;
            }
        }
        //------------------

        //KEYDOWN
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape first closes an open tutorial; only when no tutorial is showing does it
            // toggle pause. The tutorial state is read from the MainCamera-tagged object on each
            // press.
            if (GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive)
            {
                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive = false; //revert back to GO!, PLAY if in GO! / PLAY
            }
            else
            {
                // Pause is never toggled from the end screen. This keeps OnGUI out of the
                // paused-and-ENDLEVEL combination, for which none of its branches draws anything.
                if (stage_phase != StagePhase.ENDLEVEL)
                    TogglePause();
            }
        }
    }

    /// <summary>
    /// Lets Update run the phase machine. Until this is called, READY stays put even after START is
    /// pressed, though OnGUI still draws.
    /// </summary>
    public void Activate()
    {
        active = true;
    }

    /// <summary>
    /// Reports the flag set by Activate and cleared by Reset.
    /// </summary>
    public bool IsActive()
    {
        return active;
    }

    /// <summary>
    /// Restores the phase and its timers so the READY, COUNTDOWN, GO sequence can run again after
    /// another Activate call. userReady, goldPlayed, shurCount, isPaused and Time.timeScale keep
    /// their current values.
    /// </summary>
    public void Reset()
    {
        stage_phase = StagePhase.READY;
        readyDelay = 2.0f; //wait for the player to touch the screen before starting countdown
        countdownTimer = 3.99f; //3-2-1-go countdown
        goDelay = 0.5f; //show GO! text for a bit
        active = false;
    }

    /**
     * Toggle the pause state. 
     **/
    public void TogglePause()
    {
        // Only an exact 0 or 1 is handled. If timeScale holds any other value, such as 0.5, this
        // call changes neither timeScale nor isPaused.
        if (Time.timeScale == 0.0f)
        {
            Time.timeScale = 1.0f;
            isPaused = false;
        }
        else if (Time.timeScale == 1.0f)
        {
            // timeScale 0 freezes scaled time, which halts the countdown and GO timers in Update.
            // OnGUI keeps running, so the pause screen can still be drawn and clicked.
            Time.timeScale = 0.0f;
            isPaused = true;
        }
    }

    //for shuriken gold achievement
    public void PlayFinishSound()
    {
        // Setting a new clip on the shared source replaces whatever was playing. The gold sound on
        // the end screens checks isPlaying first, so it waits until this clip has ended.
        phaseAudioSource.clip = finishTickSnd;
        phaseAudioSource.Play();
    }

    /**
     * Toggle the pause state with set time scale.
    **/
    public void TogglePause(float ts)
    {
        // Sets any scale directly, but isPaused changes only for exactly 1 or 0; a value such as
        // 0.5 slows the game and leaves isPaused as it was. The RETRY buttons pass 1 so the
        // reloaded scene does not start frozen.
        Time.timeScale = ts;
		
		if (ts == 1.0f){
			isPaused = false;
		}else if (ts == 0.0f){
			isPaused = true;
		}	
    }

    /// <summary>
    /// Unity's IMGUI calls this once per GUI event, several times a frame, so all drawing here
    /// repeats. Anything that must happen only once, such as the gold sound, needs its own guard.
    /// </summary>
    void OnGUI()
    {
        //Session Refresh
        GUI.skin = PhaseGUISkin;

        #region campaign_mode_variables
        // CHAPTER picks the layout: 1 and above are campaign stages with medal thresholds and a
        // NEXT button, 0 is training, and -1 is the branch further down. Any other value reaches
        // none of the three branches and draws only the loading overlay.
        if (GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER >= 1) //STANDARD
        {
            // Each chapter branch has three exclusive cases: the running HUD, the pause screen and
            // the end screen. Being paused while ENDLEVEL matches none of them.
            if (!isPaused && stage_phase != StagePhase.ENDLEVEL)
                DrawRunningGUI();
            else if (isPaused && stage_phase != StagePhase.ENDLEVEL)
            {
                 //draw stage for pause gui
                    GUI.DrawTexture(FormatRect(pauseBGRect), pauseBGImg);

                    // From the 800x480 pauseBGRect this works out to (160, 24, 640, 96) before
                    // scaling.
                    Rect resumeMsgRect;

                    resumeMsgRect = new Rect(pauseBGRect.width * 0.2f, (pauseBGRect.y + pauseBGRect.height * 0.05f), pauseBGRect.width * 0.8f, pauseBGRect.height * 0.2f);

                    // Font and colours are set on the shared skin object and stay in force for
                    // later labels until changed, so each block sets what it needs before drawing.
                    PhaseGUISkin.label.font = phaseManagerFont;
                    PhaseGUISkin.label.normal.textColor = msgTextColorBack;
                    GUI.Label(FormatRect(resumeMsgRect), "PAUSE");
                    PhaseGUISkin.label.normal.textColor = msgTextColorFront;
                    // The front copy sits 2 reference units right and down from the back copy, so
                    // the front colour is drawn over a shadow.
                    GUI.Label(FormatRect(new Rect(resumeMsgRect.x + 2, resumeMsgRect.y + 2, resumeMsgRect.width, resumeMsgRect.height)), "PAUSE");
					
					Rect saveBGRect;
					// Panel at 35% across and 30% down the canvas, half its width and 60% of its
					// height: (280, 144, 400, 288) in reference units.
					saveBGRect = new Rect(pauseBGRect.x + pauseBGRect.width * 0.35f, pauseBGRect.y + pauseBGRect.height * 0.3f, pauseBGRect.width*0.5f, pauseBGRect.height*0.6f);
					
					//draw table
					GUI.DrawTexture(FormatRect(saveBGRect), loadBGImg);
					
					//draw icons
					GUI.DrawTexture(FormatRect(new Rect(saveBGRect.x + saveBGRect.width*0.15f, saveBGRect.y + saveBGRect.height*0.2f, 
                        Screen.width* 0.1f, Screen.width * 0.1f)), pauseGoldShurIconImg);
					// Icons sit 15% across the panel and at 20%, 40% and 60% of its height, that
					// is y = 201.6, 259.2 and 316.8 for the 288-high panel.
					GUI.DrawTexture(FormatRect(new Rect(saveBGRect.x + saveBGRect.width*0.15f, saveBGRect.y + saveBGRect.height*0.4f, 
                        Screen.width * 0.1f, Screen.width * 0.1f)), pauseSilverShurIconImg);
					GUI.DrawTexture(FormatRect(new Rect(saveBGRect.x + saveBGRect.width*0.15f, saveBGRect.y + saveBGRect.height*0.6f, 
                        Screen.width * 0.1f, Screen.width * 0.1f)), pauseBronzeShurIconImg);
					
                    //draw thresholds
                    string gTh = string.Empty, sTh = string.Empty, bTh = string.Empty; //thresholds default
                    
                    //Set values
                    // Speed Mode ~ GS_Time
					
					switch(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE){
						// Each mode reads its three thresholds from its own manager on the
						// GameMode-tagged object. Times use the "f1" format, so 12.34 prints as
						// "12.3 seconds". Modes without a case here, such as IND_TARGET and FLOAT,
						// leave all three strings empty.
						case MODE_TYPE.SPEED: //time
						
							gTh = GameObject.FindWithTag("GameMode").GetComponent<SpeedModeManager>().goldTime.ToString("f1") + " seconds"; 
							sTh = GameObject.FindWithTag("GameMode").GetComponent<SpeedModeManager>().silverTime.ToString("f1") + " seconds";
							bTh = GameObject.FindWithTag("GameMode").GetComponent<SpeedModeManager>().bronzeTime.ToString("f1") + " seconds";
						break;
						
						// Target counts are printed with plain ToString, with no format applied.
						case MODE_TYPE.CHAIN: //target
							gTh = GameObject.FindWithTag("GameMode").GetComponent<ChainModeManager>().goldTarget.ToString() + "   targets"; 
							sTh = GameObject.FindWithTag("GameMode").GetComponent<ChainModeManager>().silverTarget.ToString() + "   targets"; 
							bTh = GameObject.FindWithTag("GameMode").GetComponent<ChainModeManager>().bronzeTarget.ToString() + "   targets"; 
						break;
						
						case MODE_TYPE.REFLEX: //time
							gTh = GameObject.FindWithTag("GameMode").GetComponent<ReflexModeManager>().goldTime.ToString("f1") + "   seconds"; 
							sTh = GameObject.FindWithTag("GameMode").GetComponent<ReflexModeManager>().silverTime.ToString("f1") + "   seconds";											
							bTh = GameObject.FindWithTag("GameMode").GetComponent<ReflexModeManager>().bronzeTime.ToString("f1") + "   seconds";
						break;

						case MODE_TYPE.FALL: //target
							gTh = GameObject.FindWithTag("GameMode").GetComponent<FallModeManager>().goldTarget.ToString() + "   targets"; 
							sTh = GameObject.FindWithTag("GameMode").GetComponent<FallModeManager>().silverTarget.ToString() + "   targets"; 
							bTh = GameObject.FindWithTag("GameMode").GetComponent<FallModeManager>().bronzeTarget.ToString() + "   targets";
						break;
						
						case MODE_TYPE.MATCH: //time
							gTh = GameObject.FindWithTag("GameMode").GetComponent<MatchModeManager>().goldTime.ToString("f1") + "   seconds"; 
							sTh = GameObject.FindWithTag("GameMode").GetComponent<MatchModeManager>().silverTime.ToString("f1") + "   seconds";	
							bTh = GameObject.FindWithTag("GameMode").GetComponent<MatchModeManager>().bronzeTime.ToString("f1") + "   seconds";
						break;

						case MODE_TYPE.MIXUP: //correct
							gTh = GameObject.FindWithTag("GameMode").GetComponent<MixupModeManager>().goldCorrect.ToString() + "   correct"; 
							sTh = GameObject.FindWithTag("GameMode").GetComponent<MixupModeManager>().silverCorrect.ToString() + "   correct";	
							bTh = GameObject.FindWithTag("GameMode").GetComponent<MixupModeManager>().bronzeCorrect.ToString() + "   correct";
						break;
						
						case MODE_TYPE.COMBO://time
							gTh = GameObject.FindWithTag("GameMode").GetComponent<ComboModeManager>().goldTime.ToString("f1") + " seconds"; 
							sTh = GameObject.FindWithTag("GameMode").GetComponent<ComboModeManager>().silverTime.ToString("f1") + " seconds";											
							bTh = GameObject.FindWithTag("GameMode").GetComponent<ComboModeManager>().bronzeTime.ToString("f1") + " seconds";
						break;
					}
					
					//displaying page
					LevelAttributes la = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>(); //access gamesetting object
                    // GetGame fills chapter, mode and stage through out parameters. chp and stg
                    // feed the stage label and the settings handed to the main menu, and mt picks
                    // the HELP page.
                    int chp = 0;
                    int stg = 0;
					MODE_TYPE mt;
					
					la.GetGame(out chp, out mt, out stg);
					
					PhaseGUISkin.label.font = phaseManagerScoreFont;
					PhaseGUISkin.label.normal.textColor = msgTextColorBack;
					// For example, chapter 2 and stage 7 give "Stage 2-7".
					string sLabel = "Stage " + chp + "-" + stg;
					
					// Labels sit at 5%, 22.5%, 42.5% and 62.5% of the panel height, and start 20%
					// across, so each threshold lines up just right of its icon at 15%.
					GUI.Label (FormatRect(new Rect(saveBGRect.x+saveBGRect.width*0.1f, saveBGRect.y+saveBGRect.height*0.05f, saveBGRect.width*0.75f, saveBGRect.height*0.2f)), sLabel);
					
                    GUI.Label(FormatRect(new Rect(saveBGRect.x+saveBGRect.width*0.2f, saveBGRect.y+saveBGRect.height*0.225f, saveBGRect.width*0.75f, saveBGRect.height*0.2f)), gTh); //MODE GOLD THRESHOLD
                    GUI.Label(FormatRect(new Rect(saveBGRect.x+saveBGRect.width*0.2f, saveBGRect.y+saveBGRect.height*0.425f, saveBGRect.width*0.75f, saveBGRect.height*0.2f)), sTh); //MODE SILVER THRESHOLD
                    GUI.Label(FormatRect(new Rect(saveBGRect.x+saveBGRect.width*0.2f, saveBGRect.y+saveBGRect.height*0.625f, saveBGRect.width*0.75f, saveBGRect.height*0.2f)), bTh); //MODE BRONZE THRESHOLD

                    // The second pass repeats all four labels 2 units right and down in the front
                    // colour.
                    PhaseGUISkin.label.normal.textColor = msgTextColorFront;
					GUI.Label(FormatRect(new Rect(saveBGRect.x+saveBGRect.width*0.1f+2, saveBGRect.y+saveBGRect.height*0.05f+2, saveBGRect.width*0.75f, saveBGRect.height*0.2f)), sLabel);
                    GUI.Label(FormatRect(new Rect(saveBGRect.x+saveBGRect.width*0.2f+2, saveBGRect.y+saveBGRect.height*0.225f+2, saveBGRect.width*0.75f, saveBGRect.height*0.2f)), gTh); //MODE GOLD THRESHOLD
                    GUI.Label(FormatRect(new Rect(saveBGRect.x+saveBGRect.width*0.2f+2, saveBGRect.y+saveBGRect.height*0.425f+2, saveBGRect.width*0.75f, saveBGRect.height*0.2f)), sTh); //MODE SILVER THRESHOLD
                    GUI.Label(FormatRect(new Rect(saveBGRect.x+saveBGRect.width*0.2f+2, saveBGRect.y+saveBGRect.height*0.625f+2, saveBGRect.width*0.75f, saveBGRect.height*0.2f)), bTh); //MODE BRONZE THRESHOLD
					
                    //Main Menu Nav
                    PhaseGUISkin.button.normal.textColor = Color.yellow;
                    // Button text colours are set on the same shared skin, so every later button
                    // in this call uses them too.
                    PhaseGUISkin.button.active.textColor = msgTextColorFront;

                    // Buttons stack down the left edge 150 reference units apart: MENU at y 25,
                    // RETRY at 175, and HELP or NEXT at 325.
                    Rect mainMenuBtnRect = new Rect(25.0f, 25.0f, 120.0f, 120.0f);
					// GUI.Button returns true once for a completed click, so the block below runs
					// once per press.
					if (GUI.Button(FormatRect(mainMenuBtnRect), "MENU"))
					{
						// Navigation is ignored while the tutorial overlay is open, so the player
						// must close it (Escape) first.
						if (!GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive){
                            isLoading = true;

                            // Time.timeScale is global and keeps its value across scene loads, so
                            // it is set back to 1 before leaving a paused stage.
                            Time.timeScale = 1.0f;
                            // The new clone receives the current chapter and stage before the
                            // MainMenu scene is loaded.
                            Instantiate(SETTINGS_HOLDER); //launch a setting holder
                            // Find matches the clone by name, and Unity names an instantiated copy
                            // after its prefab with "(Clone)" added. This lookup therefore depends
                            // on the prefab being named SETTINGS_HOLDER, and if an older clone
                            // with that name still exists Find may return that one.
                            GameObject settings = GameObject.Find("SETTINGS_HOLDER(Clone)"); //can't detect tags
                            settings.GetComponent<HoldSettingsFromStage>().chapter = chp; //USES CHAPTER STAGE FOR EACH STAGE (THIS ONE)
                            settings.GetComponent<HoldSettingsFromStage>().stage = stg;
                            
                            // Application.LoadLevel loads a scene by name, so "MainMenu" must be a
                            // scene included in the build.
                            Application.LoadLevel("MainMenu");
						}

					} 
                    //Retry Stage
					Rect retryBtnRect = new Rect(25.0f, mainMenuBtnRect.y + 150, 120.0f, 120.0f);

					if (GUI.Button(FormatRect(retryBtnRect), "RETRY"))
					{
						if (!GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive){
                            // TogglePause(1.0f) restores timeScale and clears isPaused before the
                            // GameMode scene is loaded again.
                            TogglePause(1.0f);
                            Application.LoadLevel("GameMode");
						}
					} 

					//Tutorial
					Rect tutorialBtnRect = new Rect(25.0f, retryBtnRect.y + 150, 120.0f, 120.0f);

					// HELP opens the tutorial and picks its page from the stage mode: SPEED 1,
					// CHAIN 2, REFLEX 3, FALL 4, MATCH 5, MIXUP 6, IND_TARGET 7, COMBO 8, FLOAT 9.
					if (GUI.Button(FormatRect(tutorialBtnRect), "HELP"))
					{
						GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive = true;
						
						switch(mt)
                        {
                            case MODE_TYPE.SPEED:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 1;
                                break;

                            case MODE_TYPE.CHAIN:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 2;
                                break;

                            case MODE_TYPE.REFLEX:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 3;
                                break;

                            case MODE_TYPE.FALL:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 4;
                                break;

                            case MODE_TYPE.MATCH:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 5;
                                break;

                            case MODE_TYPE.MIXUP:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 6;
                                break;

                            case MODE_TYPE.IND_TARGET:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 7;
                                break;

							case MODE_TYPE.COMBO:
								GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 8;
								break;

                            case MODE_TYPE.FLOAT:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 9;
                                break;
                        } 
					}

                     //if tutorialActive run GUI
					if (GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive)
						GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().OnTutorialGUI();
			}
			else if(!isPaused && stage_phase == StagePhase.ENDLEVEL)
			{ //completed stage
                //Access settings from gamesettings object
                LevelAttributes la = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>(); //access gamesetting object
                int chp = 0;
                int stg = 0;
                MODE_TYPE mt;

                // Same chapter, mode and stage lookup as on the pause screen; the end screen needs
                // chp and stg for its label, for the settings holder and for NEXT.
                la.GetGame(out chp, out mt, out stg);

                gameHUDRect = new Rect(0f, 0f, Screen.width * 0.2f, Screen.height);
                //draw stage for pause gui
                GUI.DrawTexture(FormatRect(pauseBGRect), pauseBGImg);

                //resumemsg
                PhaseGUISkin.label.font = phaseManagerFont;
                PhaseGUISkin.label.normal.textColor = msgTextColorBack;
                // The FINISH heading uses the message font, and its front copy is offset by 4
                // rather than the 2 used on the pause panel.
                GUI.Label(FormatRect(finishMsgRect), "FINISH");

                // Panel box at (440, 180, 320, 252) in reference units, in the right half of the
                // canvas.
                Rect box = new Rect(pauseBGRect.x + pauseBGRect.width * 0.55f, pauseBGRect.y + pauseBGRect.height * 0.375f, pauseBGRect.width * 0.4f, pauseBGRect.height * 0.525f);
                GUI.DrawTexture(FormatRect(box), loadBGImg);

                string sLabel = "Stage " + chp + "-" + stg;
                PhaseGUISkin.label.font = phaseManagerScoreFont;
				// The stage label and "Complete!" use fixed reference coordinates inside that box
				// rather than values derived from it, so moving box does not move them.
				GUI.Label (FormatRect(new Rect(500f, 200f, 200f, 60f)), sLabel);
                GUI.Label(FormatRect(new Rect(500f, 250f, 200f, 60f)), "Complete!");

                // The font switches back to the message font only for the front FINISH copy, then
                // returns to the score font for the front stage labels.
                PhaseGUISkin.label.font = phaseManagerFont;
                PhaseGUISkin.label.normal.textColor = msgTextColorFront;
                GUI.Label(FormatRect(new Rect(finishMsgRect.x + 4, finishMsgRect.y + 4, finishMsgRect.width, finishMsgRect.height)), "FINISH");
                PhaseGUISkin.label.font = phaseManagerScoreFont;

                GUI.Label(FormatRect(new Rect(502f, 202f, 200f, 60f)), sLabel);
                GUI.Label(FormatRect(new Rect(502f, 252f, 200f, 60f)), "Complete!");
                                
                //Display levelsummary pic based on Shuriken Count (a gui)
                switch(shurCount)
                {
                    // Each count shows its medal panel plus that many star icons, 75 reference
                    // units apart from x 475. A count outside 0 to 3 draws neither a panel nor
                    // stars.
                    case 0:
                        GUI.DrawTexture(FormatRect(levelSummaryRect), levelSummaryImgNone); //none image
                        break;
                    case 1:
                        GUI.DrawTexture(FormatRect(levelSummaryRect), levelSummaryImgBronze); //bronze medal
                            //bronze shuriken
                        GUI.DrawTexture(FormatRect(new Rect(475f, 300f, 100f, 100f)), goldNinjaStarImg);
                        break;
                    case 2:
                        GUI.DrawTexture(FormatRect(levelSummaryRect), levelSummaryImgSilver); //silver medal
                            //silver shuriken
                        GUI.DrawTexture(FormatRect(new Rect(475f, 300f, 100f, 100f)), goldNinjaStarImg);
                        GUI.DrawTexture(FormatRect(new Rect(550f, 300f, 100f, 100f)), goldNinjaStarImg);
                        break;
                    case 3:
                            //gold shuriken
                        GUI.DrawTexture(FormatRect(levelSummaryRect), levelSummaryImgGold); //gold Medal
                        GUI.DrawTexture(FormatRect(new Rect(475f, 300f, 100f, 100f)), goldNinjaStarImg);
                        GUI.DrawTexture(FormatRect(new Rect(550f, 300f, 100f, 100f)), goldNinjaStarImg);
                        GUI.DrawTexture(FormatRect(new Rect(625f, 300f, 100f, 100f)), goldNinjaStarImg);

                        // goldPlayed limits the sound to one play across repeated OnGUI calls. The
                        // isPlaying check holds it back until any sound already on the shared
                        // source has finished.
                        if (!phaseAudioSource.isPlaying && !goldPlayed)
                        {
                            phaseAudioSource.clip = goldAchSound;
                            phaseAudioSource.Play();
                            goldPlayed = true;
                        }
                        break;
                }

                //PRINT SCORE (timeremaining/score/???%avg?)
                PhaseGUISkin.label.font = phaseManagerScoreFont;
                // The score is drawn in black over the bottom fifth of the summary panel: (200,
                // 393.6, 200, 62.4) in reference units.
                PhaseGUISkin.label.normal.textColor = Color.black;
                // This class only reads score; an empty string draws nothing visible.
                GUI.Label(FormatRect(new Rect(levelSummaryRect.x, levelSummaryRect.y + levelSummaryRect.height * 0.8f, levelSummaryRect.width, levelSummaryRect.height * 0.2f)), score);
                //Menu Nav
                           
                //Main Menu Nav
                PhaseGUISkin.button.normal.textColor = Color.yellow;
                PhaseGUISkin.button.active.textColor = msgTextColorFront;
                Rect mainMenuBtnRect = new Rect(25.0f, 25.0f, 120.0f, 120.0f);
				if (GUI.Button(FormatRect(mainMenuBtnRect), "MENU"))
				{	
						// Same hand-off of chapter and stage to the main menu as on the pause
						// screen, and likewise blocked while the tutorial is open.
						if (!GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive){
                            isLoading = true;

                            Time.timeScale = 1.0f;
							
                            Instantiate(SETTINGS_HOLDER); //launch a setting holder
                            GameObject settings = GameObject.Find("SETTINGS_HOLDER(Clone)"); //can't detect tags
                            settings.GetComponent<HoldSettingsFromStage>().chapter = chp; //USES CHAPTER STAGE FOR EACH STAGE (THIS ONE)
                            settings.GetComponent<HoldSettingsFromStage>().stage = stg;
							
							Application.LoadLevel("MainMenu");
						}

				} 
                //Retry Stage
                Rect retryBtnRect = new Rect(25.0f, mainMenuBtnRect.y + 150, 120.0f, 120.0f);

				if (GUI.Button(FormatRect(retryBtnRect), "RETRY"))
				{
						if (!GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive){
                            // Reloads GameMode without changing the stored stage, whereas NEXT
                            // advances the stage first.
                            TogglePause(1.0f);
                            Application.LoadLevel("GameMode");
						}
				}

                //Next Stage if it's not ISTONE stage - stage index is within 49
                if (stg <= 49)
                {
                    // NEXT takes the third slot in the button column, at y 325.
                    Rect nextBtnRect = new Rect(25f, retryBtnRect.y + 150, 120f, 120f);
                    // With the short-circuit &&, the NEXT button is not even drawn when no
                    // shuriken was earned.
                    if (shurCount >= 1 && GUI.Button(FormatRect(nextBtnRect), "NEXT"))
                    {
                        // Setting isLoading makes the LOADING overlay draw on the remaining OnGUI
                        // calls of this object.
                        isLoading = true;

                        // SetGame stores the chapter and the next stage number, so chapter 2 stage
                        // 7 becomes 2 and 8, before GameMode is loaded. This path does not reset
                        // Time.timeScale.
                        la.SetGame(chp, stg + 1);
                        Application.LoadLevel("GameMode");
                    }
                }
			}
        }
        #endregion
        #region istrainingstage_variables
        else if (GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER == 0) //TRAINING
        {
            // Training uses the same running and pause layout, but its pause screen has no
            // medal-threshold table.
            if (!isPaused && stage_phase != StagePhase.ENDLEVEL)
                DrawRunningGUI();
            else if (isPaused && stage_phase != StagePhase.ENDLEVEL)
            {
                //draw stage for pause gui
                GUI.DrawTexture(FormatRect(pauseBGRect), pauseBGImg);

                //resumemsg
                Rect resumeMsgRect;

                resumeMsgRect = new Rect(pauseBGRect.width * 0.2f, (pauseBGRect.y + pauseBGRect.height * 0.05f), pauseBGRect.width * 0.8f, pauseBGRect.height * 0.2f);

                PhaseGUISkin.label.font = phaseManagerFont;
                PhaseGUISkin.label.normal.textColor = msgTextColorBack;
                GUI.Label(FormatRect(resumeMsgRect), "PAUSE");

                PhaseGUISkin.label.normal.textColor = msgTextColorFront;
                GUI.Label(FormatRect(new Rect(resumeMsgRect.x + 2, resumeMsgRect.y + 2, resumeMsgRect.width, resumeMsgRect.height)), "PAUSE");

                //Access settings from gamesettings object
                LevelAttributes la = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>(); //access gamesetting object
                int chp = 0;
                int stg = 0;
                MODE_TYPE mt;

                // The training pause screen still looks up chapter and stage, because the settings
                // holder for the main menu needs them.
                la.GetGame(out chp, out mt, out stg);
                //Menu Nav

                //Main Menu Nav
                PhaseGUISkin.button.normal.textColor = Color.yellow;
                PhaseGUISkin.button.active.textColor = msgTextColorFront;

                Rect mainMenuBtnRect = new Rect(25f, 25f, 120f, 120f);
				if (GUI.Button(FormatRect(mainMenuBtnRect), "MENU"))
				{
						if (!GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive){
                            isLoading = true;

                            Time.timeScale = 1.0f;
							
                            Instantiate(SETTINGS_HOLDER); //launch a setting holder
                            GameObject settings = GameObject.Find("SETTINGS_HOLDER(Clone)"); //can't detect tags
                            settings.GetComponent<HoldSettingsFromStage>().chapter = chp; //USES CHAPTER STAGE FOR EACH STAGE (THIS ONE)
                            settings.GetComponent<HoldSettingsFromStage>().stage = stg;
                            
                            Application.LoadLevel("MainMenu");
						}

				}
                //Retry Stage
                Rect retryBtnRect = new Rect(25.0f, mainMenuBtnRect.y + 150, 120.0f, 120.0f);

				if (GUI.Button(FormatRect(retryBtnRect), "RETRY"))
				{
						if (!GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive){
                            TogglePause(1.0f);
                            Application.LoadLevel("GameMode");
						}
				}

				//Tutorial
				Rect tutorialBtnRect = new Rect(25.0f, retryBtnRect.y + 150, 120.0f, 120.0f);

				// Training HELP maps SPEED through IND_TARGET to pages 1 to 7. COMBO and FLOAT
				// have no case here, so tutorialIndex keeps its previous value for them.
				if (GUI.Button(FormatRect(tutorialBtnRect), "HELP"))
				{
						GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive = true;
						
						switch(mt)
                        {
                            case MODE_TYPE.SPEED:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 1;
                                break;

                            case MODE_TYPE.CHAIN:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 2;
                                break;

                            case MODE_TYPE.REFLEX:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 3;
                                break;

                            case MODE_TYPE.FALL:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 4;
                                break;

                            case MODE_TYPE.MATCH:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 5;
                                break;

                            case MODE_TYPE.MIXUP:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 6;
                                break;

                            case MODE_TYPE.IND_TARGET:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 7;
                                break;
                        } 
					}

                     //if tutorialActive run GUI
					if (GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive)
						GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().OnTutorialGUI();
			}
			else if(!isPaused && stage_phase == StagePhase.ENDLEVEL)
			{ //completed stage

                //Access settings from gamesettings object
                LevelAttributes la = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>(); //access gamesetting object
                int chp = 0;
                int stg = 0;
                MODE_TYPE mt;

                la.GetGame(out chp, out mt, out stg);

                gameHUDRect = new Rect(0f, 0f, Screen.width * 0.2f, Screen.height);
                //draw stage for pause gui
                GUI.DrawTexture(FormatRect(pauseBGRect), pauseBGImg);

                // Same box as on the campaign end screen, (440, 180, 320, 252) in reference units.
                Rect box = new Rect(pauseBGRect.x + pauseBGRect.width * 0.55f, pauseBGRect.y + pauseBGRect.height * 0.375f, pauseBGRect.width * 0.4f, pauseBGRect.height * 0.525f);
                GUI.DrawTexture(FormatRect(box), loadBGImg);

                // The globe is a square sized from the box height: 0.65 of 252 is 163.8. It sits
                // 17.5% across and 25% down the box, at (496, 243).
                Rect dojoLiveGlobeRect = new Rect(box.x + box.width * 0.175f, box.y + box.height * 0.25f, box.height * 0.65f, box.height * 0.65f);
                GUI.DrawTexture(FormatRect(dojoLiveGlobeRect), dojoLiveGlobeImg); //teach me image

                //resumemsg
                PhaseGUISkin.label.font = phaseManagerFont;
                PhaseGUISkin.label.normal.textColor = msgTextColorBack;
                GUI.Label(FormatRect(finishMsgRect), "FINISH");
                PhaseGUISkin.label.font = phaseManagerScoreFont;
                GUI.Label(FormatRect(new Rect(500f, 200f, 200f, 60f)), "Complete!");

                PhaseGUISkin.label.font = phaseManagerFont;
                PhaseGUISkin.label.normal.textColor = msgTextColorFront;
                GUI.Label(FormatRect(new Rect(finishMsgRect.x + 4, finishMsgRect.y + 4, finishMsgRect.width, finishMsgRect.height)), "FINISH");
                PhaseGUISkin.label.font = phaseManagerScoreFont;
                GUI.Label(FormatRect(new Rect(502f, 202f, 200f, 60f)), "Complete!");

                //Display levelsummary pic
                GUI.DrawTexture(FormatRect(levelSummaryRect), levelSummaryImgGold); //all training stages yield gold

                // Guarded the same way as the campaign gold sound, so it plays once and only after
                // the shared source is idle.
                if (!phaseAudioSource.isPlaying && !goldPlayed)
                {
                    phaseAudioSource.clip = goldAchSound;
                    phaseAudioSource.Play();
                    goldPlayed = true;
                }

                //PRINT SCORE (timeremaining/score/???%avg?)
                PhaseGUISkin.label.font = phaseManagerScoreFont;
                PhaseGUISkin.label.normal.textColor = Color.black;
                GUI.Label(FormatRect(new Rect(levelSummaryRect.x, levelSummaryRect.y + levelSummaryRect.height * 0.8f, levelSummaryRect.width, levelSummaryRect.height * 0.2f)), score);
                //Menu Nav
                //Main Menu Nav
                PhaseGUISkin.button.normal.textColor = Color.yellow;
                PhaseGUISkin.button.active.textColor = msgTextColorFront;
                Rect mainMenuBtnRect = new Rect(25f, 25f, 120f, 120f);
				if (GUI.Button(FormatRect(mainMenuBtnRect), "MENU"))
				{
						if (!GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive){
                            isLoading = true;

                            Time.timeScale = 1.0f;
                            Instantiate(SETTINGS_HOLDER); //launch a setting holder
                            GameObject settings = GameObject.Find("SETTINGS_HOLDER(Clone)"); //can't detect tags
                            settings.GetComponent<HoldSettingsFromStage>().chapter = chp; //USES CHAPTER STAGE FOR EACH STAGE (THIS ONE)
                            settings.GetComponent<HoldSettingsFromStage>().stage = stg;
							
							Application.LoadLevel("MainMenu");
						}

				}
                //Retry Stage
                Rect retryBtnRect = new Rect(25.0f, mainMenuBtnRect.y + 150, 120.0f, 120.0f);

				// The training end screen offers only MENU and RETRY; no NEXT button is drawn
				// here.
				if (GUI.Button(FormatRect(retryBtnRect), "RETRY"))
				{
						if (!GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive){
                            TogglePause(1.0f);Application.LoadLevel("GameMode");
						}
				}

				//Tutorial
				Rect tutorialBtnRect = new Rect(25.0f, retryBtnRect.y + 150, 120.0f, 120.0f);
            }
        }
        #endregion
        #region endless_mode_isToneTraining_variables
        else if (GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER == -1) //ISTONE AND FLOAT
        {
            // The -1 branch repeats the training layout. Its end screen shows no stage label or
            // "Complete!" text and adds a HELP button.
            if (!isPaused && stage_phase != StagePhase.ENDLEVEL)
                DrawRunningGUI();
            else if (isPaused && stage_phase != StagePhase.ENDLEVEL)
            {
                //draw stage for pause gui
                GUI.DrawTexture(FormatRect(pauseBGRect), pauseBGImg);

                //resumemsg
                Rect resumeMsgRect;

                resumeMsgRect = new Rect(pauseBGRect.width * 0.2f, (pauseBGRect.y + pauseBGRect.height * 0.05f), pauseBGRect.width * 0.8f, pauseBGRect.height * 0.2f);

                PhaseGUISkin.label.font = phaseManagerFont;
                PhaseGUISkin.label.normal.textColor = msgTextColorBack;
                GUI.Label(FormatRect(resumeMsgRect), "PAUSE");

                PhaseGUISkin.label.normal.textColor = msgTextColorFront;
                GUI.Label(FormatRect(new Rect(resumeMsgRect.x + 2, resumeMsgRect.y + 2, resumeMsgRect.width, resumeMsgRect.height)), "PAUSE");

                //Access settings from gamesettings object
                LevelAttributes la = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>(); //access gamesetting object
                int chp = 0;
                int stg = 0;
                MODE_TYPE mt;

                la.GetGame(out chp, out mt, out stg);
                //Menu Nav

                //Main Menu Nav
                PhaseGUISkin.button.normal.textColor = Color.yellow;
                PhaseGUISkin.button.active.textColor = msgTextColorFront;

                Rect mainMenuBtnRect = new Rect(25f, 25f, 120f, 120f);
				if (GUI.Button(FormatRect(mainMenuBtnRect), "MENU"))
				{
						if (!GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive){
                            isLoading = true;

                            Time.timeScale = 1.0f;
                            Instantiate(SETTINGS_HOLDER); //launch a setting holder
                            GameObject settings = GameObject.Find("SETTINGS_HOLDER(Clone)"); //can't detect tags
                            settings.GetComponent<HoldSettingsFromStage>().chapter = chp; //USES CHAPTER STAGE FOR EACH STAGE (THIS ONE)
                            settings.GetComponent<HoldSettingsFromStage>().stage = stg;
                            
                            Application.LoadLevel("MainMenu");
						}

				}
                //Retry Stage
                Rect retryBtnRect = new Rect(25.0f, mainMenuBtnRect.y + 150, 120.0f, 120.0f);

				if (GUI.Button(FormatRect(retryBtnRect), "RETRY"))
				{
						if (!GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive){
                            TogglePause(1.0f);Application.LoadLevel("GameMode");
						}
				}

				//Tutorial
				Rect tutorialBtnRect = new Rect(25.0f, retryBtnRect.y + 150, 120.0f, 120.0f);

                // HELP here has the same seven cases as in training, so for COMBO or FLOAT the
                // tutorialIndex stays as it was.
                if (GUI.Button (FormatRect (tutorialBtnRect), "HELP")) {
					GameObject.FindWithTag ("MainCamera").GetComponent<TutorialMenu> ().tutorialActive = true;
						
					switch (mt) {
					case MODE_TYPE.SPEED:
						GameObject.FindWithTag ("MainCamera").GetComponent<TutorialMenu> ().tutorialIndex = 1;
						break;

					case MODE_TYPE.CHAIN:
						GameObject.FindWithTag ("MainCamera").GetComponent<TutorialMenu> ().tutorialIndex = 2;
						break;

					case MODE_TYPE.REFLEX:
						GameObject.FindWithTag ("MainCamera").GetComponent<TutorialMenu> ().tutorialIndex = 3;
						break;

					case MODE_TYPE.FALL:
						GameObject.FindWithTag ("MainCamera").GetComponent<TutorialMenu> ().tutorialIndex = 4;
						break;

					case MODE_TYPE.MATCH:
						GameObject.FindWithTag ("MainCamera").GetComponent<TutorialMenu> ().tutorialIndex = 5;
						break;

					case MODE_TYPE.MIXUP:
						GameObject.FindWithTag ("MainCamera").GetComponent<TutorialMenu> ().tutorialIndex = 6;
						break;

					case MODE_TYPE.IND_TARGET:
						GameObject.FindWithTag ("MainCamera").GetComponent<TutorialMenu> ().tutorialIndex = 7;
						break;
					} 
                }

                //if tutorialActive run GUI
                if (GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive)
                    GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().OnTutorialGUI();
            }
            else if (!isPaused && stage_phase == StagePhase.ENDLEVEL)
            { //completed stage

                gameHUDRect = new Rect(0f, 0f, Screen.width * 0.2f, Screen.height);
                //draw stage for pause gui
                GUI.DrawTexture(FormatRect(pauseBGRect), pauseBGImg);

                //resumemsg
                PhaseGUISkin.label.font = phaseManagerFont;
                PhaseGUISkin.label.normal.textColor = msgTextColorBack;
                GUI.Label(FormatRect(finishMsgRect), "FINISH");

                PhaseGUISkin.label.normal.textColor = msgTextColorFront;
                GUI.Label(FormatRect(new Rect(finishMsgRect.x + 4, finishMsgRect.y + 4, finishMsgRect.width, finishMsgRect.height)), "FINISH");

                //RESULT
                GUI.DrawTexture(FormatRect(levelSummaryRect), levelSummaryImgGold);

                if (!phaseAudioSource.isPlaying && !goldPlayed)
                {
                    phaseAudioSource.clip = goldAchSound;
                    phaseAudioSource.Play();
                    goldPlayed = true;
                }


                //PRINT SCORE (timeremaining/score/???%avg?)
                PhaseGUISkin.label.font = phaseManagerScoreFont;
                PhaseGUISkin.label.normal.textColor = Color.black;
                GUI.Label(FormatRect(new Rect(levelSummaryRect.x, levelSummaryRect.y + levelSummaryRect.height * 0.8f, levelSummaryRect.width, levelSummaryRect.height * 0.2f)), score);
                //Menu Nav
                LevelAttributes la = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>(); //access gamesetting object
                // Declared without initial values; GetGame's out parameters assign them before
                // use, as C# requires.
                int chp;
                MODE_TYPE mt;
                int stg;

                la.GetGame(out chp, out mt, out stg);
                //Main Menu Nav
                PhaseGUISkin.button.normal.textColor = Color.yellow;
                PhaseGUISkin.button.active.textColor = msgTextColorFront;
                Rect mainMenuBtnRect = new Rect(25.0f, 25.0f, 120.0f, 120.0f);
				if (GUI.Button(FormatRect(mainMenuBtnRect), "MENU"))
				{
						if (!GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive){
                            isLoading = true;

                            Time.timeScale = 1.0f;
                            Instantiate(SETTINGS_HOLDER); //launch a setting holder
                            GameObject settings = GameObject.Find("SETTINGS_HOLDER(Clone)"); //can't detect tags
                            settings.GetComponent<HoldSettingsFromStage>().chapter = chp; //USES CHAPTER AND SET SETTINGS BEFORE TRANSISTION
                            settings.GetComponent<HoldSettingsFromStage>().stage = stg;

                            Application.LoadLevel("MainMenu");//loadingscreen
						}

				}
                //Retry Stage
                Rect retryBtnRect = new Rect(25.0f, mainMenuBtnRect.y + 150, 120.0f, 120.0f);

				if (GUI.Button(FormatRect(retryBtnRect), "RETRY"))
				{
						if (!GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive){
                            // Unlike RETRY on the other end screens, this one also raises the
                            // LOADING overlay.
                            isLoading = true;
                            TogglePause(1.0f);Application.LoadLevel("GameMode"); //loadingscreen
						}
				}

				//Tutorial
				Rect tutorialBtnRect = new Rect(25.0f, retryBtnRect.y + 150, 120.0f, 120.0f);

				if (GUI.Button(FormatRect(tutorialBtnRect), "HELP"))
				{
						GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialActive = true;
						
						switch(mt)
                        {
                            case MODE_TYPE.SPEED:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 1;
                                break;

                            case MODE_TYPE.CHAIN:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 2;
                                break;

                            case MODE_TYPE.REFLEX:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 3;
                                break;

                            case MODE_TYPE.FALL:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 4;
                                break;

                            case MODE_TYPE.MATCH:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 5;
                                break;

                            case MODE_TYPE.MIXUP:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 6;
                                break;

                            case MODE_TYPE.IND_TARGET:
                                GameObject.FindWithTag("MainCamera").GetComponent<TutorialMenu>().tutorialIndex = 7;
                                break;
                        } 
					}
            }
        }
        #endregion
        //load game GUI (loading game next stage)
        if (isLoading)
        {
            // Drawn last in OnGUI, after whichever branch ran, so it covers that branch's widgets.
            // It uses only the score font and the back colour.
            PhaseGUISkin.label.font = phaseManagerScoreFont;
            PhaseGUISkin.label.normal.textColor = msgTextColorBack;
            //center load bg
            GUI.DrawTexture(FormatRect(loadBGRect), loadBGImg);

            string loadLabel = "LOADING";
            // The text starts at (328, 163.2) in reference units, 10% into the 280x192 panel.
            Rect loadMsgRect = new Rect(loadBGRect.x + loadBGRect.width*0.1f, loadBGRect.y + loadBGRect.height*0.1f, 200f, 100f);
            GUI.Label(FormatRect(loadMsgRect), loadLabel);

            // The shuriken sits 35% across and 45% down the panel, at (398, 230.4).
            Rect loadShurRect = new Rect(loadBGRect.x + loadBGRect.width * 0.35f, loadBGRect.y + loadBGRect.height * 0.45f, Screen.width * 0.1f, Screen.width * 0.1f);
            GUI.DrawTexture(FormatRect(loadShurRect), loadShurDisp);
        }
    }
    #endregion

    #region draw_running_GUI
    /// <summary>
    /// Draws the HUD for the running phases in two passes over stage_phase: back-coloured copies,
    /// then front-coloured copies offset by 4. It then hands over to the Stopwatch and
    /// TargetManager GUIs, which are drawn on every call, READY and COUNTDOWN included.
    /// </summary>
    private void DrawRunningGUI()
    {
		PhaseGUISkin.label.font = phaseManagerFont;
		PhaseGUISkin.label.normal.textColor = msgTextColorBack;
        switch (stage_phase)
        {
            case StagePhase.READY:
				if (modeName != null)
					GUI.Label(FormatRect(modeNameRect), modeName);

                // START covers (625, 300) to (775, 450) in reference units, in the lower right of
                // the 800x480 canvas.
                Rect btnRect = new Rect(625.0f, 300.0f, 150.0f, 150.0f);
				// The button only sets the flag; Update makes the phase change on a later frame,
				// and only if Activate has been called.
				if (GUI.Button(FormatRect(btnRect), "START"))
					userReady = true;

                // The campaign READY screen previews the three medal thresholds, the same data the
                // pause table shows.
                if (GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER >= 1) //ACTIVE IN STANDARD MODE
			    {
					Rect saveBGRect;
					// This table sits 25% across, at (200, 144, 400, 288), which is 80 reference
					// units left of the pause screen's version.
					saveBGRect = new Rect(pauseBGRect.x + pauseBGRect.width * 0.25f, pauseBGRect.y + pauseBGRect.height * 0.3f, pauseBGRect.width*0.5f, pauseBGRect.height*0.6f);
					
					//draw table
					GUI.DrawTexture(FormatRect(saveBGRect), loadBGImg);
					
					//draw icons
					GUI.DrawTexture(FormatRect(new Rect(saveBGRect.x + saveBGRect.width*0.15f, saveBGRect.y + saveBGRect.height*0.2f, 
                        Screen.width* 0.1f, Screen.width * 0.1f)), pauseGoldShurIconImg);
					GUI.DrawTexture(FormatRect(new Rect(saveBGRect.x + saveBGRect.width*0.15f, saveBGRect.y + saveBGRect.height*0.4f, 
                        Screen.width * 0.1f, Screen.width * 0.1f)), pauseSilverShurIconImg);
					GUI.DrawTexture(FormatRect(new Rect(saveBGRect.x + saveBGRect.width*0.15f, saveBGRect.y + saveBGRect.height*0.6f, 
                        Screen.width * 0.1f, Screen.width * 0.1f)), pauseBronzeShurIconImg);
					
                    //draw thresholds
                    string gTh, sTh, bTh; //thresholds default
					gTh = string.Empty;
					sTh = string.Empty;
					bTh = string.Empty;
					
					//Set values
					
                    switch (GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE)
					{
						case MODE_TYPE.SPEED: //time
						
							gTh = GameObject.FindWithTag("GameMode").GetComponent<SpeedModeManager>().goldTime.ToString("f1") + " seconds"; 
							sTh = GameObject.FindWithTag("GameMode").GetComponent<SpeedModeManager>().silverTime.ToString("f1") + " seconds";
							bTh = GameObject.FindWithTag("GameMode").GetComponent<SpeedModeManager>().bronzeTime.ToString("f1") + " seconds";
						break;
						
						case MODE_TYPE.CHAIN: //target
							gTh = GameObject.FindWithTag("GameMode").GetComponent<ChainModeManager>().goldTarget.ToString() + "   targets"; 
							sTh = GameObject.FindWithTag("GameMode").GetComponent<ChainModeManager>().silverTarget.ToString() + "   targets"; 
							bTh = GameObject.FindWithTag("GameMode").GetComponent<ChainModeManager>().bronzeTarget.ToString() + "   targets"; 
						break;
						
						case MODE_TYPE.REFLEX: //time
							gTh = GameObject.FindWithTag("GameMode").GetComponent<ReflexModeManager>().goldTime.ToString("f1") + "   seconds"; 
							sTh = GameObject.FindWithTag("GameMode").GetComponent<ReflexModeManager>().silverTime.ToString("f1") + "   seconds";											
							bTh = GameObject.FindWithTag("GameMode").GetComponent<ReflexModeManager>().bronzeTime.ToString("f1") + "   seconds";
						break;

						case MODE_TYPE.FALL: //target
							gTh = GameObject.FindWithTag("GameMode").GetComponent<FallModeManager>().goldTarget.ToString() + "   targets"; 
							sTh = GameObject.FindWithTag("GameMode").GetComponent<FallModeManager>().silverTarget.ToString() + "   targets"; 
							bTh = GameObject.FindWithTag("GameMode").GetComponent<FallModeManager>().bronzeTarget.ToString() + "   targets";
						break;
						
						case MODE_TYPE.MATCH: //time
							gTh = GameObject.FindWithTag("GameMode").GetComponent<MatchModeManager>().goldTime.ToString("f1") + "   seconds"; 
							sTh = GameObject.FindWithTag("GameMode").GetComponent<MatchModeManager>().silverTime.ToString("f1") + "   seconds";	
							bTh = GameObject.FindWithTag("GameMode").GetComponent<MatchModeManager>().bronzeTime.ToString("f1") + "   seconds";
						break;

						case MODE_TYPE.MIXUP: //correct
							gTh = GameObject.FindWithTag("GameMode").GetComponent<MixupModeManager>().goldCorrect.ToString() + "   correct"; 
							sTh = GameObject.FindWithTag("GameMode").GetComponent<MixupModeManager>().silverCorrect.ToString() + "   correct";	
							bTh = GameObject.FindWithTag("GameMode").GetComponent<MixupModeManager>().bronzeCorrect.ToString() + "   correct";
						break;
						
						case MODE_TYPE.COMBO://time
							gTh = GameObject.FindWithTag("GameMode").GetComponent<ComboModeManager>().goldTime.ToString("f1") + "   seconds"; 
							sTh = GameObject.FindWithTag("GameMode").GetComponent<ComboModeManager>().silverTime.ToString("f1") + "   seconds";											
							bTh = GameObject.FindWithTag("GameMode").GetComponent<ComboModeManager>().bronzeTime.ToString("f1") + "   seconds";
						break;
					}
					
					//displaying page
					LevelAttributes la = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>(); //access gamesetting object
                    int chp = 0;
                    int stg = 0;
                    MODE_TYPE mt;

                    la.GetGame(out chp, out mt, out stg);
					
					
					PhaseGUISkin.label.font = phaseManagerScoreFont;
					PhaseGUISkin.label.normal.textColor = msgTextColorBack;
					string sLabel = "Stage " + chp + "-" + stg;
					
					GUI.Label (FormatRect(new Rect(saveBGRect.x+saveBGRect.width*0.1f, saveBGRect.y+saveBGRect.height*0.05f, saveBGRect.width*0.75f, saveBGRect.height*0.2f)), sLabel);
					
                    GUI.Label(FormatRect(new Rect(saveBGRect.x+saveBGRect.width*0.2f, saveBGRect.y+saveBGRect.height*0.225f, saveBGRect.width*0.75f, saveBGRect.height*0.2f)), gTh); //MODE GOLD THRESHOLD
                    GUI.Label(FormatRect(new Rect(saveBGRect.x+saveBGRect.width*0.2f, saveBGRect.y+saveBGRect.height*0.425f, saveBGRect.width*0.75f, saveBGRect.height*0.2f)), sTh); //MODE SILVER THRESHOLD
                    GUI.Label(FormatRect(new Rect(saveBGRect.x+saveBGRect.width*0.2f, saveBGRect.y+saveBGRect.height*0.625f, saveBGRect.width*0.75f, saveBGRect.height*0.2f)), bTh); //MODE BRONZE THRESHOLD

                    PhaseGUISkin.label.normal.textColor = msgTextColorFront;
					GUI.Label(FormatRect(new Rect(saveBGRect.x+saveBGRect.width*0.1f+2, saveBGRect.y+saveBGRect.height*0.05f+2, saveBGRect.width*0.75f, saveBGRect.height*0.2f)), sLabel);
                    GUI.Label(FormatRect(new Rect(saveBGRect.x+saveBGRect.width*0.2f+2, saveBGRect.y+saveBGRect.height*0.225f+2, saveBGRect.width*0.75f, saveBGRect.height*0.2f)), gTh); //MODE GOLD THRESHOLD
                    GUI.Label(FormatRect(new Rect(saveBGRect.x+saveBGRect.width*0.2f+2, saveBGRect.y+saveBGRect.height*0.425f+2, saveBGRect.width*0.75f, saveBGRect.height*0.2f)), sTh); //MODE SILVER THRESHOLD
                    GUI.Label(FormatRect(new Rect(saveBGRect.x+saveBGRect.width*0.2f+2, saveBGRect.y+saveBGRect.height*0.625f+2, saveBGRect.width*0.75f, saveBGRect.height*0.2f)), bTh); //MODE BRONZE THRESHOLD
				}else if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER == -1)//ACTIVE in isToneTraining and isTone
				{	
					//FOR ISTONE
						Rect saveBGRect;
					// Chapter -1 table at (200, 192, 400, 192); it holds only the HIGHSCORE
					// heading and the stored value.
					saveBGRect = new Rect(pauseBGRect.x + pauseBGRect.width * 0.25f, pauseBGRect.y + pauseBGRect.height * 0.4f, pauseBGRect.width*0.5f, pauseBGRect.height*0.4f);
					//draw table
					GUI.DrawTexture(FormatRect(saveBGRect), loadBGImg);

                    //PRINT PREVIOUS HIGHSCORE
                    PhaseGUISkin.label.font = phaseManagerScoreFont;
                    PhaseGUISkin.label.normal.textColor = Color.black;
                    // The heading is drawn in black, and the second pass adds no front-coloured
                    // copy of it.
                    GUI.Label(FormatRect(highscoreMsgRect), "HIGHSCORE");

                    // The value shown depends on both the PlayerPrefs key and the current mode:
                    // ISTONE_BONUS_SCORE for IND_TARGET and FLOAT_BONUS_SCORE for FLOAT. With no
                    // saved key, nothing appears under the heading.
                    if (PlayerPrefs.HasKey("ISTONE_BONUS_SCORE") && GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.IND_TARGET)
                    {
                        // The value goes 50 reference units below the heading, at y 250 against
                        // the heading's 200.
                        Rect isToneScore = new Rect(highscoreMsgRect.x, highscoreMsgRect.y + 50, highscoreMsgRect.width
                                                                         , highscoreMsgRect.height);

                        // GetInt reads the saved integer, and ToString prints it without grouping,
                        // so 1200 appears as "1200".
                        int pScore = PlayerPrefs.GetInt("ISTONE_BONUS_SCORE");
                        string scr = pScore.ToString();
                        
                            //previous game
                        GUI.Label(FormatRect(isToneScore), scr);
                    }else if (PlayerPrefs.HasKey("FLOAT_BONUS_SCORE") && GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.FLOAT)
                    {
                        Rect isToneScore = new Rect(highscoreMsgRect.x, highscoreMsgRect.y + 50, highscoreMsgRect.width
                                                                         , highscoreMsgRect.height);

                        int pScore = PlayerPrefs.GetInt("FLOAT_BONUS_SCORE");
                        string scr = pScore.ToString();
                        
                            //previous game
                        GUI.Label(FormatRect(isToneScore), scr);
					}
                }
                break;

            case StagePhase.COUNTDOWN:
                // Floor turns the fractional timer into the shown digit: 3.4 shows "3", 2.0 shows
                // "2" and 1.2 shows "1".
                GUI.Label(FormatRect(countdownMsgRect), Mathf.Floor(countdownTimer).ToString());
                break;

            case StagePhase.GO:
                GUI.Label(FormatRect(goMsgRect), "GO!");
                break;

            case StagePhase.PLAY:

                break;

            case StagePhase.FINISH:
                GUI.Label(FormatRect(finishMsgRect), "FINISH");

                break;
        }

		// Set once here, so every label in the second switch draws in the front colour on top of
		// its back-coloured copy.
		PhaseGUISkin.label.normal.textColor = msgTextColorFront;
        //draw the front text
        switch (stage_phase)
        {
            case StagePhase.READY:
                
                PhaseGUISkin.label.font = phaseManagerFont;
                if (modeName != null)
                {
                    // Offset by 4, matching the FINISH heading, rather than the 2 used on the
                    // pause panels.
                    Rect modeMsgRect = new Rect(modeNameRect.x + 4, modeNameRect.y + 4, modeNameRect.width, modeNameRect.height);
                    GUI.Label(FormatRect(modeMsgRect), modeName);
                }
				
				if (GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER <= 0) 
				{ //on stage and ready
					
                    Rect resumeMsgRect = new Rect(highscoreMsgRect.x + 4, highscoreMsgRect.y + 4, highscoreMsgRect.width, highscoreMsgRect.height);
                }
			
			break;
			
			case StagePhase.COUNTDOWN:
				PhaseGUISkin.label.font = phaseManagerFont;
                Rect countdownMsgFrontRect = new Rect(countdownMsgRect.x + 4, countdownMsgRect.y + 4, countdownMsgRect.width, countdownMsgRect.height);
				// Reads countdownTimer again; Update does not change it during an OnGUI call, so
				// both copies show the same digit.
				GUI.Label(FormatRect(countdownMsgFrontRect), Mathf.Floor(countdownTimer).ToString());
			break;
			
			case StagePhase.GO:
				PhaseGUISkin.label.font = phaseManagerFont;
                Rect goMsgFrontRect = new Rect(goMsgRect.x + 4, goMsgRect.y + 4, goMsgRect.width, goMsgRect.height);
				GUI.Label(FormatRect(goMsgFrontRect), "GO!");
			break;
			
			case StagePhase.PLAY:
			break;
			
			case StagePhase.FINISH:
			break;
        }

        //STOPWATCH GUI
        gameObject.GetComponent<Stopwatch>().OnSWGUI();
        //TARGET HUD GUI
        gameObject.GetComponent<TargetManager>().OnTMGUI();
    }
    #endregion

    #region formatRect
    /**
	 * Take a Rect and resize it to screen resolution.
	 * @param: inputRect - the Rect to be reformatted
	 * @return: new Rect resized to screen
	 **/
	private Rect FormatRect(Rect inputRect)
	{
		// The reference canvas that every layout value in this class is written for.
		Rect viewRect = new Rect(0f, 0f, 800f, 480f);
		Rect screenRect = new Rect(0f, 0f, Screen.width, Screen.height);
		Rect outputRect = new Rect(0f, 0f, 0f, 0f);
		
		// When the screen is exactly 800x480, the input comes back unchanged. Otherwise each axis
		// scales on its own: on 1600x960, (25, 40, 100, 96) becomes (50, 80, 200, 192), and on
		// 1920x1080 a 120x120 button becomes 288x270.
		if (viewRect != screenRect){
			// A zero coordinate maps to zero either way; this branch only skips the
			// multiplication.
			if (inputRect.x != 0.0f){
				outputRect.x = (inputRect.x/viewRect.width)*screenRect.width;
			}else{
				outputRect.x = 0.0f;
			}
			
			if (inputRect.y != 0.0f){
				outputRect.y = (inputRect.y/viewRect.height)*screenRect.height;
			}else{
				outputRect.y = 0.0f;
			}
			
			// Width and height scale by the same ratios as x and y, so a rect filling 800x480
			// fills the whole screen.
			outputRect.width = (inputRect.width/viewRect.width)*screenRect.width;
			outputRect.height = (inputRect.height/viewRect.height)*screenRect.height;
		}else{
			outputRect = inputRect;
		}

		// Rect is a struct passed by value, so the caller's rect is never modified; the result is
		// either the scaled copy or the input as given.
		return outputRect;
	}
	#endregion
}
