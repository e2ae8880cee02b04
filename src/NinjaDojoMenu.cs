/*
 * Runs the whole front-end menu as one state machine: ninjaMenuState picks which screen OnGUI
 * draws on each GUI event, and button clicks or the Escape key (Update into OnBack) move it
 * between the home, bulletin, soundboard, mode, credits, chapter, cutscene, stage, live and bonus
 * screens. Most layout rectangles are authored for an 800x480 reference screen and scaled by
 * FormatRect just before drawing. Choices are written with SetGame on the LevelAttributes of the
 * object tagged GameSettings and read back through its CHAPTER, STAGE and MODE members, while
 * unlocks come from PlayerPrefs shuriken totals. A PLAY or bonus button ends the menu by calling
 * InitializeGame, which loads the GameMode scene.
 */
using UnityEngine;

public class NinjaDojoMenu : MonoBehaviour
{
	/// <summary>
	/// Current screen. OnGUI switches on it to choose what to draw, and OnBack switches on it to
	/// choose where Escape leads. CUTSCENE has no case in OnBack, so Escape does nothing while a
	/// cutscene is showing.
	/// </summary>
	public DojoMenuState ninjaMenuState;
	/// <summary>
	/// Instantiated by Start only when no object named OpenFeintUtility exists. The copy is renamed
	/// to that name, so a later Start finds it and does not spawn a second one.
	/// </summary>
	public Transform OpenfeintUtilityPrefab;
	
	////HOME SCREEN VARIABLES////
	public GUISkin HOME_SKIN;
	public Texture2D homeScreenBG;
	public Texture2D logoImg;
	public Texture2D bulletinBtn;
	public Texture2D soundBoardBtn;
	public Texture2D newPostImg;
	
	/// <summary>
	/// This and the other private Rects are in units of the 800x480 reference screen, so a
	/// full-screen background is (0,0,800,480). FormatRect converts them to real pixels at draw
	/// time.
	/// </summary>
	private Rect homeScreenBGRect = new Rect(0, 0, 800, 480);
	private Rect logoRect = new Rect(200, 0, 400, 400);
	private Rect bulletinBtnRect = new Rect(30, 250, 200, 200);	
	private Rect soundBoardBtnRect = new Rect(560, 250, 200, 200);
	private Rect startBtnRect = new Rect(335, 300, 120, 120);
	private Rect helpBtnRect = new Rect(20,10,120,120);
	private Rect exitBtnRect = new Rect(680,10,120,120);
	/// <summary>
	/// Sits inside the bulletin button, which spans x 30 to 230 and y 250 to 450, so the new-post
	/// badge appears on top of that button.
	/// </summary>
	private Rect newPostImgRect = new Rect(105, 300, 75, 75);
	
	////BULLETIN SCREEN VARIABLES////
	public GUISkin BULLETIN_SKIN;
	public Texture2D bulletinScreenBG;
	public Texture2D ninjaPostImg;
	public Texture2D facebookImg;
	public Texture2D twitterImg;
	
	private Rect bulletinScreenBGRect = new Rect(0, 0, 800, 480);
	private Rect ninjaPostRect = new Rect(200, 15, 400, 445);	
	private Rect facebookRect = new Rect(10, 330, 170, 50);
	private Rect twitterRect = new Rect(10, 400, 170, 50);
	
	////SOUNDBOARD SCREEN VARIABLES////
	public GUISkin SOUNDBOARD_SKIN;
	public Texture2D soundBoardScreenBG;
	public Texture2D regBtnN;
	public Texture2D regBtnP;
	
	
	/// <summary>
	/// One source shared by menu clicks and soundboard clips, so setting a new clip on it replaces
	/// whatever was still playing. It is cached in Start, and both PlayMenuClick and
	/// PlaySoundFromBoard need that to have happened first.
	/// </summary>
	private AudioSource menuAudioSource;
	
	public AudioClip menuClick_Clip;
	/// <summary>
	/// Each volume field is copied onto the shared source's volume just before its clip plays, and
	/// Unity uses that value in the range 0 to 1.
	/// </summary>
	public float menuClick_Volume; 
	public AudioClip kyotocrol_Clip;
	public float kyotocrol_Volume;
	public AudioClip gong_Clip;
	public float gong_Volume; 
	public AudioClip kungfu1_Clip;
	public float kungfu1_Volume;
	public AudioClip kungfu2_Clip;
	public float kungfu2_Volume;
	public AudioClip kungfu3_Clip;
	public float kungfu3_Volume;
	public AudioClip goldShuriken_Clip;
	public float goldShuriken_Volume;
	public AudioClip horseNay_Clip;
	public float horseNay_Volume;
	public AudioClip throwHit_Clip;
	public float throwHit_Volume;
	
	private Rect soundBoardScreenBGRect = new Rect(0,0,800,480);
	private Rect clip1Rect = new Rect(30, 75, 230, 80);
	private Rect clip2Rect = new Rect(30, 165, 230, 80);
	private Rect clip3Rect = new Rect(30, 255, 230, 80);
	private Rect clip4Rect = new Rect(520, 75, 230, 80);
	private Rect clip5Rect = new Rect(520, 165, 230, 80);
	private Rect clip6Rect = new Rect(520, 255, 230, 80);
	private Rect gongRect = new Rect(275, 75, 230, 260);
	
	////MODE SCREEN VARIABLES////
	public GUISkin MODE_SKIN;
	public Texture2D modeScreenBG;
	public Texture2D dojoLiveBtn;
	public Texture2D creditsImg;
	
	
	private Rect modeScreenBGRect = new Rect(0, 0, 800, 480);
	private Rect storyBtnRect = new Rect(25, 15, 310, 300);
	private Rect bonusBtnRect = new Rect(115, 335, 120, 120);
	private Rect dojoLiveRect = new Rect(390, 100, 360, 360);
	private Rect creditsBtnRect = new Rect(425, 10, 350, 100);
	/// <summary>
	/// Start value only. The CREDITS button resets it to 40 before the credits screen opens, and
	/// OnCreditsGUI subtracts Time.deltaTime from it on every call.
	/// </summary>
	private float creditsTimer = 25;
	/// <summary>
	/// Reference units moved per unit of creditsTimer. With the timer at 40, the strip could travel
	/// up to 2000 units, from x = 800 to -1200, before the clamp in OnCreditsGUI applies.
	/// </summary>
	private float creditsSlideSpeed = 50;
	/// <summary>
	/// The credits strip is twice the reference width and starts at x = 800, just past the right
	/// edge, so it slides in from the right.
	/// </summary>
	private Rect creditsImgRect = new Rect(800, 0, 1600, 480);
	
	////CHAPTER SCREEN VARIABLES////
	public GUISkin CHAPTER_SKIN;
	public Texture2D chapterScreenBG;
	
	/// <summary>
	/// Overscans the screen by 20 units on each side horizontally (-20 to 820) and 10 vertically
	/// (-10 to 490), so the background still covers the edges after scaling.
	/// </summary>
	private Rect chapterScreenBGRect = new Rect(-20, -10, 840, 500);
	private Rect dojoBtnRect = new Rect(75, 360, 75, 75);
	private Rect hillsBtnRect = new Rect(245, 325, 75, 75);
	private Rect forestBtnRect = new Rect(385, 265, 75, 75);
	
	/// <summary>
	/// Overlays on the chapter screen. showPrompt offers PLAY or SKIP for an unlocked chapter, and
	/// showLocked shows the shuriken requirement for a locked one. While either is true, Escape
	/// only clears them.
	/// </summary>
	private bool showPrompt = false;
	private bool showLocked = false;
	public Texture2D chapterPromptBG;
	
	private Rect chapterPromptRect = new Rect(200, 115, 400, 250);
	private Rect playCinBtnRect = new Rect(255, 210, 125, 125);
	private Rect skipCinBtnRect = new Rect(415, 210, 125, 125);
	
	private string chapterPromptLabel = "CUTSCENE";
	private Rect chapterPromptLabelRect = new Rect(260, 140, 300, 100);
	
	////CUTSCENE SCREEN VARIABLES////
	public GUISkin CUTSCENE_SKIN;
	public Texture2D chapter1CutsceneImg;
	public Texture2D chapter2CutsceneImg;
	public Texture2D chapter3CutsceneImg;
	
	private Rect chapter1CutsceneRect = new Rect(0, 0, 800, 480);
	/// <summary>
	/// Each chapter time is copied into cutsceneTimer by the PLAY button for the matching chapter.
	/// The NEXT button appears once that timer reaches 0.
	/// </summary>
	private float chapter1CutsceneTime = 5;
	
	/// <summary>
	/// The chapter 2 image is 1600 wide. OnCutsceneGUI pans it left from x = 0 toward -800, so its
	/// right half ends up filling the screen.
	/// </summary>
	private Rect chapter2CutsceneRect = new Rect(0, 0, 1600, 480);
	private float chapter2CutsceneTime = 8.5f;
	
	private Rect chapter3CutsceneRect = new Rect(0, 0, 800, 480);
	private float chapter3CutsceneTime = 5;
	
	/// <summary>
	/// Shared countdown for whichever cutscene is showing. 40 is just a start value; the prompt's
	/// PLAY button overwrites it with the chapter's time.
	/// </summary>
	private float cutsceneTimer = 40;
	/// <summary>
	/// Pan speed for the chapter 2 cutscene. OnCutsceneGUI multiplies it by 0.997 on each call
	/// during the final phase, which is why the chapter 2 button puts it back to 100 before the
	/// prompt opens.
	/// </summary>
	private float cutsceneSlideSpeed = 100;
	
	////STAGE SCREEN VARIABLES////
	public GUISkin STAGE_SKIN;
	public Texture2D stageScreenBG;
	public Texture2D boxBGImg;
	public Texture2D starCountImg;
	public Texture2D svBtnTexture;
	public Texture2D svBtnHLTexture;
	public Texture2D svBtnLOCKTexture;
	
	public Texture2D starCountBambooTexture;
	public Texture2D shurikenIconImgGold;
	public Texture2D shurikenIconImgSilver;
	public Texture2D shurikenIconImgBronze;
	
	public Texture2D [] ch1levelPreviews;
	public Texture2D [] ch2levelPreviews;
	public Texture2D [] ch3levelPreviews;
	
	public Texture2D loadingBG;
	
	
	private Rect stageScreenBGRect = new Rect(0,0,800,480);
	private Rect boxRect = new Rect(20,30,440,340);
	private Rect starCountRect = new Rect(150, 375, 170, 100);
	
	private Rect scrollPosRect = new Rect(470, 35, 300, 350);
	/// <summary>
	/// The content height of 2800 equals svBtnCount 50 times svBtnOffset 56. The last stage button
	/// (index 49, top at 2744, bottom at 2794) therefore fits inside the scrolled area.
	/// </summary>
	private Rect scrollViewRect = new Rect(0,0,300,2800);
	
	/// <summary>
	/// Kept between calls because GUI.BeginScrollView takes the previous scroll position and
	/// returns the updated one after the user drags.
	/// </summary>
	private Vector2 scrollPosV2 = Vector2.zero;
	private int svBtnCount = 50;
	private float svBtnOffset = 56f;
	private Rect svBtnStartRect = new Rect(0,0,230,50);
	
	/// <summary>
	/// Set by the stage and live PLAY buttons just before InitializeGame, so the loading panel is
	/// drawn over the screen on the following GUI calls.
	/// </summary>
	private bool isLoading = false;
	private Rect loadingRect = new Rect(200, 100, 400, 280);
	private string loadingStr = "Loading...";
	
	////DOJO LIVE SCREEN VARIABLES////
	public GUISkin DOJOLIVE_SKIN;
	public Texture2D [] dojoLivePreviews;
	public Texture2D dojoliveBG;
	public Texture2D openfeintBtn;
	
	
	
	
	/// <summary>
	/// Mode name used as the live box title, and matched by DrawTopScoresBtn to pick a leaderboard.
	/// SetDLBtn rewrites it from STAGE. The starting "SPEED" agrees with stage 1, which the DOJO
	/// LIVE button selects.
	/// </summary>
	private string dojoliveBtnSelected = "SPEED";
	
	private Rect dojoliveBGRect = new Rect(0,0,800,480);
	
	private Rect scrollPosRectDL = new Rect(470, 35, 300, 350);
	/// <summary>
	/// Content height 840 equals 15 live buttons spaced 56 apart, so the last button (top at 784)
	/// fits.
	/// </summary>
	private Rect scrollViewRectDL = new Rect(0,0,300,840);
	
	private Vector2 scrollPosV2DL = Vector2.zero;
	private int svBtnCountDL = 15;
	private float svBtnOffsetDL = 56f;
	private Rect svBtnStartRectDL = new Rect(0,0,230,50);
	
	private Rect openfeintBtnRect = new Rect(50,380,75,75);
	
	
	////BONUS SCREEN VARIABLES////
	
	public Texture2D bonusScreenBG;
	public Texture2D greenBtn;
	public Texture2D blueBtn;
	public Texture2D redBtn;
	public Texture2D lockBtn;
	
	private Rect bonusScreenBGRect = new Rect(0,0,800,480);
	
	/// <summary>
	/// The two bonus buttons share a row 150 units apart. OnBonusGUI draws the second one only at
	/// 200 shurikens.
	/// </summary>
	private Rect iStoneBonusBtnRect = new Rect(50, 75, 125, 125);
	private Rect airTallismanBonusBtnRect = new Rect(200, 75, 125, 125);





	/// <summary>
	/// Runs once when the menu loads. It caches the shared audio source, makes sure one utility
	/// object exists, and destroys any objects named GAME_SETTINGS_X or MemoryUtility_X that are
	/// present.
	/// </summary>
	void Start()
	{
		// FindWithTag returns null when no object carries the tag. The scene must therefore hold
		// an object tagged MenuAudioSource with an AudioSource, or this line throws.
		menuAudioSource = GameObject.FindWithTag("MenuAudioSource").GetComponent<AudioSource>();
		
		// GameObject.Find matches by name among active objects. The rename below is what makes
		// this check stop an extra copy from being spawned.
		if(!GameObject.Find("OpenFeintUtility"))
		{
			Transform newOFUtil = Instantiate(OpenfeintUtilityPrefab, transform.position, Quaternion.identity) as Transform;
			newOFUtil.name = "OpenFeintUtility";
		}
		if(GameObject.Find("GAME_SETTINGS_X"))
		{
			// Destroy is deferred by Unity until the end of the current frame, so the object is
			// still findable for the rest of this frame.
			Destroy(GameObject.Find("GAME_SETTINGS_X"));
		}
		if(GameObject.Find("MemoryUtility_X"))
		{
			Destroy(GameObject.Find("MemoryUtility_X"));
		}
		
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{
		// GetKeyUp is true only in the frame the key is released. One press of Escape therefore
		// moves back exactly one step through OnBack.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			OnBack();
		}
		
	}
//--------------------------------------------------------------------------------------
	public void OnBack()
	{
		// Each case plays the click sound and names the parent screen it returns to. States
		// without a case, such as CUTSCENE, ignore the key.
		switch(ninjaMenuState)
		{
			case DojoMenuState.HOME:
				// On the home screen, Escape only closes the tutorial when it is open; otherwise
				// it does nothing. TutorialMenu must sit on this same GameObject, because
				// GetComponent looks only here.
				if(GetComponent<TutorialMenu>().tutorialActive)
				{
					PlayMenuClick();
					GetComponent<TutorialMenu>().tutorialActive = false;
				}
				break;
			case DojoMenuState.BULLETIN:
				PlayMenuClick();
				ninjaMenuState = DojoMenuState.HOME;
				break;
			case DojoMenuState.SOUNDBOARD:
				PlayMenuClick();
				// Calls Play on the menu music source that the soundboard button paused on the way
				// in. The object tagged MenuMusic must exist.
				GameObject.FindWithTag("MenuMusic").GetComponent<AudioSource>().Play();
				ninjaMenuState = DojoMenuState.HOME;
				break;
			case DojoMenuState.MODE:
				PlayMenuClick();
				ninjaMenuState = DojoMenuState.HOME;
				break;
			case DojoMenuState.CHAPTER:
				// Two-step back. A first Escape clears an open prompt or lock overlay and stays on
				// the chapter screen; with no overlay open, it returns to the mode screen.
				if(!showPrompt && !showLocked)
				{
					PlayMenuClick();
					ninjaMenuState = DojoMenuState.MODE;
				}
				else
				{
					PlayMenuClick();
					showPrompt = false;
					showLocked = false;
				}
				break;
			case DojoMenuState.STAGE:
				PlayMenuClick();
				// Always returns to the chapter screen, whether the stage screen was reached
				// through SKIP or through a cutscene's NEXT button.
				ninjaMenuState = DojoMenuState.CHAPTER;
				break;
			case DojoMenuState.DOJOLIVE:
				PlayMenuClick();
				ninjaMenuState = DojoMenuState.MODE;
				break;
			case DojoMenuState.BONUS:
				PlayMenuClick();
				ninjaMenuState = DojoMenuState.MODE;
				break;
			case DojoMenuState.CREDITS:
				PlayMenuClick();
				ninjaMenuState = DojoMenuState.MODE;
				break;
		}
	}
//----------------------------------------------------------------
	public void OnGUI()
	{
		// Unity may call OnGUI several times per frame, once for each GUI event. Each screen
		// method therefore both draws and polls its buttons, and a state changed by a click is
		// drawn from the next call on.
		switch(ninjaMenuState)	
		{
			case DojoMenuState.HOME:
				// Both branches draw the home screen. When the tutorial is active, its GUI is
				// drawn afterwards, so it lies on top of the home buttons.
				if(!GetComponent<TutorialMenu>().tutorialActive)
				{
					OnHomeGUI();
				}
				else
				{
					OnHomeGUI();
					GetComponent<TutorialMenu>().OnTutorialGUI();
				}
				break;
			case DojoMenuState.BULLETIN:
				OnBulletinGUI();
				break;
			case DojoMenuState.SOUNDBOARD:
				OnSoundBoardGUI();
				break;
			case DojoMenuState.MODE:
				OnModeGUI();
				break;
			case DojoMenuState.CHAPTER:
				OnChapterGUI();
				break;
			case DojoMenuState.CUTSCENE:
				OnCutsceneGUI();
				break;
			case DojoMenuState.CREDITS:
				OnCreditsGUI();
				break;
			case DojoMenuState.STAGE:
				OnStageGUI();
				break;
			case DojoMenuState.DOJOLIVE:
				OnDojoLiveGUI();
				break;
			case DojoMenuState.BONUS:
				OnBonusGUI();
				break;
		}	
	}
//----------------------------------------------------------------
	public void OnHomeGUI()
	{		
		// Button backgrounds are written onto the skin asset itself just before each button. The
		// order of these assignments therefore decides how each button looks, and the last one
		// stays on the skin until something overwrites it.
		GUI.skin = HOME_SKIN;
		GUI.DrawTexture(FormatRect(homeScreenBGRect), homeScreenBG);
		GUI.DrawTexture(FormatRect(logoRect), logoImg);
		
		HOME_SKIN.button.normal.background = greenBtn;
		HOME_SKIN.button.active.background = redBtn;
		if(GUI.Button( FormatRect(startBtnRect), "START") )
		{
			PlayMenuClick();
			ninjaMenuState = DojoMenuState.MODE;
		}
		HOME_SKIN.button.normal.background = bulletinBtn;
		HOME_SKIN.button.active.background = bulletinBtn;
		if(GUI.Button(FormatRect(bulletinBtnRect), "") )
		{
			PlayMenuClick();
			ninjaMenuState = DojoMenuState.BULLETIN;
			
			// A stored value of 1 marks an unseen post. Clicking the bulletin board sets it to 2,
			// so the badge check below fails from then on.
			if(PlayerPrefs.HasKey("NewPostViewed") && PlayerPrefs.GetInt("NewPostViewed") == 1)
			{
				GUI.DrawTexture(newPostImgRect, newPostImg);
				PlayerPrefs.SetInt("NewPostViewed", 2);
			}
		}
		// GetInt returns 0 for a missing key, so no badge is shown until something stores 1 under
		// NewPostViewed.
		if(PlayerPrefs.HasKey("NewPostViewed") && PlayerPrefs.GetInt("NewPostViewed") == 1)
		{
			GUI.DrawTexture(FormatRect(newPostImgRect), newPostImg);
		}
		HOME_SKIN.button.normal.background = soundBoardBtn;
		HOME_SKIN.button.active.background = soundBoardBtn;
		if(GUI.Button(FormatRect(soundBoardBtnRect), "") )
		{
			PlayMenuClick();
			ninjaMenuState = DojoMenuState.SOUNDBOARD;
			// Menu music is paused so soundboard clips play alone. Escape from the soundboard
			// starts it again in OnBack.
			GameObject.FindWithTag("MenuMusic").GetComponent<AudioSource>().Pause();
		}
		
		HOME_SKIN.button.normal.background = blueBtn;
		HOME_SKIN.button.active.background = redBtn;
		if(GUI.Button(FormatRect(helpBtnRect), "HELP"))
		{
			PlayMenuClick();
			// Only sets the flag. OnGUI then draws the tutorial on top, and OnBack clears the flag
			// on Escape.
			GetComponent<TutorialMenu>().tutorialActive = true;		
		}
		HOME_SKIN.button.normal.background = blueBtn;
		HOME_SKIN.button.active.background = redBtn;
		if(GUI.Button(FormatRect(exitBtnRect), "EXIT"))
		{
			PlayMenuClick();
			Application.Quit();
		}
	}
//----------------------------------------------------------------
	public void OnBulletinGUI()
	{	
		GUI.skin = BULLETIN_SKIN;
		GUI.DrawTexture(FormatRect(bulletinScreenBGRect), bulletinScreenBG);
		GUI.DrawTexture(FormatRect(ninjaPostRect), ninjaPostImg);
		GUI.DrawTexture(FormatRect(facebookRect), facebookImg);
		GUI.DrawTexture(FormatRect(twitterRect), twitterImg);
		
	}
//----------------------------------------------------------------
	public void OnSoundBoardGUI()
	{		
		
		GUI.skin = SOUNDBOARD_SKIN;
		GUI.DrawTexture(FormatRect(soundBoardScreenBGRect), soundBoardScreenBG);
		
		// The normal and pressed backgrounds are set once and reused by all seven board buttons in
		// this method.
		SOUNDBOARD_SKIN.button.normal.background = regBtnN;
		SOUNDBOARD_SKIN.button.active.background = regBtnP;
		if(GUI.Button(FormatRect(gongRect), "GONG"))
		{
			// Number 7 is the gong. Buttons 1 to 6 pass their own number, which PlaySoundFromBoard
			// maps to a clip.
			PlaySoundFromBoard(7);
		}
		if(GUI.Button(FormatRect(clip1Rect), "1"))
		{
			PlaySoundFromBoard(1);
		}
		if(GUI.Button(FormatRect(clip2Rect), "2"))
		{
			PlaySoundFromBoard(2);
		}
		if(GUI.Button(FormatRect(clip3Rect), "3"))
		{
			PlaySoundFromBoard(3);
		}
		if(GUI.Button(FormatRect(clip4Rect), "4"))
		{
			PlaySoundFromBoard(4);
		}
		if(GUI.Button(FormatRect(clip5Rect), "5"))
		{
			PlaySoundFromBoard(5);
		}
		if(GUI.Button(FormatRect(clip6Rect), "6"))
		{
			PlaySoundFromBoard(6);
		}
	
		
		
	}
//----------------------------------------------------------------
	void PlayMenuClick()
	{
		// The clip and volume are set before Play because this source is shared, and they may
		// still hold a soundboard clip's values.
		menuAudioSource.clip = menuClick_Clip;
		menuAudioSource.volume = menuClick_Volume;
		menuAudioSource.Play();
	}
//----------------------------------------------------------------
	void PlaySoundFromBoard(int num)
	{
		// Numbers 1 to 6 belong to the board's buttons, 7 to the gong, and 8 is the clip played
		// when leaving the chapter prompt. Any other number leaves the source untouched.
		switch(num)
		{
			case 1:
				menuAudioSource.clip = kungfu1_Clip;
				menuAudioSource.volume = kungfu1_Volume;		
				menuAudioSource.Play();
				break;
			case 2:
				menuAudioSource.clip = kungfu2_Clip;
				menuAudioSource.volume = kungfu2_Volume;
				menuAudioSource.Play();
				break;
			case 3:
				menuAudioSource.clip = kungfu3_Clip;
				menuAudioSource.volume = kungfu3_Volume;
				menuAudioSource.Play();
				break;
			case 4:
				menuAudioSource.clip = goldShuriken_Clip;
				menuAudioSource.volume = goldShuriken_Volume;
				menuAudioSource.Play();
				break;
			case 5:
				menuAudioSource.clip = throwHit_Clip;
				menuAudioSource.volume = throwHit_Volume;
				menuAudioSource.Play();
				break;
			case 6:
				menuAudioSource.clip = horseNay_Clip;
				menuAudioSource.volume = horseNay_Volume;
				menuAudioSource.Play();
				break;
			case 7:
				menuAudioSource.clip = gong_Clip;
				menuAudioSource.volume = gong_Volume;
				menuAudioSource.Play();
				break;
			case 8:
				menuAudioSource.clip = kyotocrol_Clip;
				menuAudioSource.volume = kyotocrol_Volume;
				menuAudioSource.Play();
				break;
		}
	}
//----------------------------------------------------------------
	public void OnModeGUI()
	{		
		
		GUI.skin = MODE_SKIN;
		
		GUI.DrawTexture(FormatRect(modeScreenBGRect), modeScreenBG);
		
		MODE_SKIN.button.normal.background = greenBtn;
		MODE_SKIN.button.active.background = redBtn;
		if(GUI.Button(FormatRect(storyBtnRect), "STORY"))
		{
			PlayMenuClick();
			ninjaMenuState = DojoMenuState.CHAPTER;
		}
		MODE_SKIN.button.normal.background = svBtnTexture;
		MODE_SKIN.button.active.background = svBtnHLTexture;
		// Puts the strip back at x = 800 and the timer at 40 before switching, so each visit
		// restarts the credits from the right edge.
		if(GUI.Button(FormatRect(creditsBtnRect), "CREDITS"))
		{
			creditsImgRect = new Rect(800, 0, 1600, 480);
			creditsTimer = 40;
			PlayMenuClick();
			ninjaMenuState = DojoMenuState.CREDITS;
		}
		// With no saved total, GetInt returns 0, so a new player sees no bonus button until
		// reaching 100.
		if(PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL") >= 100)
		{
			MODE_SKIN.button.normal.background = blueBtn;
			MODE_SKIN.button.active.background = redBtn;
			if(GUI.Button(FormatRect(bonusBtnRect), "!"))
			{
				PlayMenuClick();
				ninjaMenuState = DojoMenuState.BONUS;
			}
		}
		MODE_SKIN.button.normal.background = dojoLiveBtn;
		MODE_SKIN.button.active.background = dojoLiveBtn;
		if(GUI.Button(FormatRect(dojoLiveRect), "DOJO LIVE"))
		{
			PlayMenuClick();
			ninjaMenuState = DojoMenuState.DOJOLIVE;
			// SetGame runs before SetDLBtn because SetDLBtn reads STAGE to choose the box title.
			// Stage 1 gives "SPEED".
			GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().SetGame(0, 1);
			SetDLBtn();
		}
	}
//-------------------------------------------------------------------
	public void OnCreditsGUI()
	{		
		GUI.skin = MODE_SKIN;
		
		GUI.DrawTexture(FormatRect(modeScreenBGRect), modeScreenBG);
		
		// With the timer reset to 40 on an 800-pixel-wide screen, the strip travels (800 + 800) /
		// 50 = 32 timer units to reach -800, then holds there for the remaining 8 before the
		// screen closes.
		if(creditsTimer > 0)
		{
			GUI.DrawTexture(FormatRect(creditsImgRect), creditsImg);
			if(creditsImgRect.x > -Screen.width)
				{
					// The slide and the timer step by the same Time.deltaTime in the same call, so
					// the strip moves 50 units per timer second, from x = 800 until it stops at
					// x = -Screen.width.
					creditsImgRect.x -= creditsSlideSpeed * (1 * Time.deltaTime);
				}
				else
				{
					creditsImgRect.x = -Screen.width;
				}
				
				
			// Decremented on every OnGUI call, so this timer advances with each call rather than
			// once per frame.
			creditsTimer -= 1 * Time.deltaTime;
		}
		else
		{
			// When the timer runs out, the screen returns to mode on its own, without a click
			// sound.
			ninjaMenuState = DojoMenuState.MODE;
			//reset credits before leaving
			creditsImgRect = new Rect(800, 0, 1600, 480);
		}
		
	}
//----------------------------------------------------------------
	public void OnChapterGUI()
	{		
		
		GUI.skin = CHAPTER_SKIN;
		
		GUI.DrawTexture(FormatRect(chapterScreenBGRect), chapterScreenBG);
		
		CHAPTER_SKIN.button.normal.background = blueBtn;
		CHAPTER_SKIN.button.active.background = redBtn;
		// Chapter 1 is always open. Its button resets the cutscene rect, and SetGame(1, 1) selects
		// chapter 1 stage 1 before the prompt opens.
		if(GUI.Button(FormatRect(dojoBtnRect), "1"))
		{
			chapter1CutsceneRect = new Rect(0, 0, 800, 480);
			PlayMenuClick();
			showPrompt = true;
			GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().SetGame(1, 1);
		}
	
		// Without the PLAYER_SHURIKEN_TOTAL key, neither the open nor the locked button is drawn
		// for chapters 2 and 3, so only chapter 1 is visible.
		if(PlayerPrefs.HasKey("PLAYER_SHURIKEN_TOTAL") )
		{
			if(PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL") >= 100)
			{
				CHAPTER_SKIN.button.normal.background = blueBtn;
				CHAPTER_SKIN.button.active.background = redBtn;
				if(GUI.Button(FormatRect(hillsBtnRect), "2"))
				{
					chapter2CutsceneRect = new Rect(0, 0, 1600, 480);
					cutsceneSlideSpeed = 100;
					PlayMenuClick();
					showPrompt = true;
					GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().SetGame(2, 1);
				}
			}
			else
			{
				CHAPTER_SKIN.button.normal.background = lockBtn;
				CHAPTER_SKIN.button.active.background = lockBtn;
				if(GUI.Button(FormatRect(hillsBtnRect), ""))
				{
				// Even a locked chapter is selected with SetGame, so that the lock overlay can
				// read CHAPTER to show the required total.
				GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().SetGame(2, 1);
					showLocked = true;
				}
			}
		}
		if(PlayerPrefs.HasKey("PLAYER_SHURIKEN_TOTAL") )
		{
			if(PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL") >= 200)
			{
				CHAPTER_SKIN.button.normal.background = blueBtn;
				CHAPTER_SKIN.button.active.background = redBtn;
				if(GUI.Button(FormatRect(forestBtnRect), "3"))
				{
					chapter3CutsceneRect = new Rect(0, 0, 800, 480);
					PlayMenuClick();
					showPrompt = true;
					GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().SetGame(3, 1);
				}
			}
			else
			{
				CHAPTER_SKIN.button.normal.background = lockBtn;
				CHAPTER_SKIN.button.active.background = lockBtn;
				if(GUI.Button(FormatRect(forestBtnRect), ""))
				{
					GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().SetGame(3, 1);
					showLocked = true;
				}
			}
		}
		// The prompt is drawn after the chapter buttons so that it appears over them.
		if(showPrompt)
		{
			GUI.DrawTexture(FormatRect(chapterPromptRect), chapterPromptBG);
			GUI.Label(FormatRect(chapterPromptLabelRect), chapterPromptLabel);
			CHAPTER_SKIN.button.normal.background = blueBtn;
			CHAPTER_SKIN.button.active.background = redBtn;
			if(GUI.Button(FormatRect(playCinBtnRect), "PLAY"))
			{
				PlayMenuClick();
				
				// Copies the cutscene length for the selected chapter. Any other CHAPTER value
				// leaves cutsceneTimer at whatever it last held.
				if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER == 1)
				{
					cutsceneTimer = chapter1CutsceneTime;
				}
				else if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER == 2)
				{
					cutsceneTimer = chapter2CutsceneTime;
				}
				else if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER == 3)
				{
					cutsceneTimer = chapter3CutsceneTime;
				}
				
				ninjaMenuState = DojoMenuState.CUTSCENE;
				// PLAY and SKIP both start clip 8 on the shared source, so it keeps playing into
				// the cutscene or stage screen.
				PlaySoundFromBoard(8);
				showPrompt = false;
			}
			if(GUI.Button(FormatRect(skipCinBtnRect), "SKIP"))
			{
				PlayMenuClick();
				ninjaMenuState = DojoMenuState.STAGE;
				PlaySoundFromBoard(8);
				showPrompt = false;
			}

		}
		if(showLocked)
		{
			GUI.DrawTexture(FormatRect(chapterPromptRect), chapterPromptBG);
		
			// Offsets from the prompt rect, giving (275, 140) for the first line and (325, 200)
			// for the second in reference units.
			Rect chapterPromptLabelRect1 = new Rect(chapterPromptRect.x + 75, chapterPromptRect.y + 25, 400, 100);
			Rect chapterPromptLabelRect2 = new Rect(chapterPromptRect.x + 125, chapterPromptRect.y + 85, 400, 100);
		
			GUI.Label(FormatRect(chapterPromptLabelRect1), "COLLECT");
			// The required total is derived from the chapter number. CHAPTER 2 gives "1" + "00" =
			// "100" and CHAPTER 3 gives "200", which match the unlock thresholds checked above.
			string tempString = (GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER - 1).ToString();
			GUI.Label(FormatRect(chapterPromptLabelRect2), tempString + "00");
			
			// Three 75-wide bronze icons stepped 25 apart, so they overlap into a fan under the
			// number.
			GUI.DrawTexture(FormatRect(new Rect(chapterPromptLabelRect2.x, chapterPromptLabelRect2.y + 60, 75, 75)), shurikenIconImgBronze);
			GUI.DrawTexture(FormatRect(new Rect(chapterPromptLabelRect2.x + 25, chapterPromptLabelRect2.y + 60, 75, 75)), shurikenIconImgBronze);
			GUI.DrawTexture(FormatRect(new Rect(chapterPromptLabelRect2.x + 50, chapterPromptLabelRect2.y + 60, 75, 75)), shurikenIconImgBronze);
		}
	}
//----------------------------------------------------------------
	public void OnCutsceneGUI()
	{
		GUI.skin = CUTSCENE_SKIN;
		
		// The branch is chosen from CHAPTER on every call, so the cutscene shown follows the
		// chapter that SetGame last stored.
		if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER == 1)
		{
			GUI.DrawTexture(FormatRect(chapter1CutsceneRect), chapter1CutsceneImg);
			// The countdown stops once the timer reaches 0 or below, and the NEXT button then
			// stays up until it is clicked.
			if(cutsceneTimer >  0)
			{
				cutsceneTimer -= 1 * Time.deltaTime;
			}
			if(cutsceneTimer <= 0)
			{
				CUTSCENE_SKIN.button.normal.background = greenBtn;
				CUTSCENE_SKIN.button.active.background = redBtn;
				if(GUI.Button(FormatRect(new Rect(600,300,150,150)), "NEXT"))
				{
					ninjaMenuState = DojoMenuState.STAGE;
				}	
			}
		}
		else if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER == 2)
		{
			GUI.DrawTexture(FormatRect(chapter2CutsceneRect), chapter2CutsceneImg);
			
			if(cutsceneTimer >  0)
			{	
				cutsceneTimer -= 1 * Time.deltaTime;
			}
			// Three phases from the start value of 8.5. The image holds still until 7.5, then pans
			// at 100 units per timer unit until 4, reaching x = -350 after 3.5 units, and then
			// keeps panning while it slows down.
			if(cutsceneTimer < 7.5f && cutsceneTimer > 4 && cutsceneTimer > 0)
			{
				chapter2CutsceneRect.x -= cutsceneSlideSpeed * (1 * Time.deltaTime);
			}
			else if(cutsceneTimer < 4 && cutsceneTimer > 0)
			{
				chapter2CutsceneRect.x -= cutsceneSlideSpeed * (1 * Time.deltaTime);
				// Decays on every call: after n calls the speed is 100 × 0.997^n, so about 231
				// calls bring it to roughly 50.
				cutsceneSlideSpeed *= 0.997f;
				if(chapter2CutsceneRect.x < -800)
				{
					// Clamping at -800 keeps the 1600-wide image's right edge on the 800-unit
					// screen edge.
					chapter2CutsceneRect.x = -800;
				}
			}
			if(cutsceneTimer <= 0)
			{
				CUTSCENE_SKIN.button.normal.background = greenBtn;
				CUTSCENE_SKIN.button.active.background = redBtn;
				if(GUI.Button(FormatRect(new Rect(600,300,150,150)), "NEXT"))
				{
					ninjaMenuState = DojoMenuState.STAGE;
				}	
			}
			
		}
		else if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER == 3)
		{
			GUI.DrawTexture(FormatRect(chapter3CutsceneRect), chapter3CutsceneImg);
			if(cutsceneTimer >  0)
			{
				cutsceneTimer -= 1 * Time.deltaTime;
			}
			if(cutsceneTimer <= 0)
			{
				CUTSCENE_SKIN.button.normal.background = greenBtn;
				CUTSCENE_SKIN.button.active.background = redBtn;
				if(GUI.Button(FormatRect(new Rect(600,300,150,150)), "NEXT"))
				{
					ninjaMenuState = DojoMenuState.STAGE;
				}	
			}
		}
		
		
	}
//----------------------------------------------------------------
	public void OnStageGUI()
	{
		GUI.skin = STAGE_SKIN;
		GUI.DrawTexture(FormatRect(stageScreenBGRect), stageScreenBG);
		
		// The box title is the MODE enum's name as returned by ToString.
		GUI.Box(FormatRect(boxRect), GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE.ToString());
				
		// The order matters for overlap. The play button and preview draw over the box, and the
		// scroll list draws last among the controls.
		DrawStarCountSet();
		DrawHighScore();
		DrawGSBStandards();
		DrawPlayBtn();
		DrawLevelPreview();
		DrawScrollView();
		
		if(isLoading)
		{
			// The alignment is reset here because DrawStarCountSet and DrawHighScore left the
			// shared label style at UpperCenter.
			STAGE_SKIN.label.alignment = TextAnchor.MiddleCenter;
			GUI.DrawTexture(FormatRect(loadingRect), loadingBG);
			GUI.Label(FormatRect(loadingRect), loadingStr);
		}
		
	}
//-----------------------------------------------------------------
	void DrawStarCountSet()
	{
		GUI.DrawTexture(FormatRect(starCountRect), starCountBambooTexture);
		string starCountStr = string.Empty;
		// Pads to two digits: 7 shows as "07" and 0 as "00", while 120 shows as "120".
		if(PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL") < 10)
		{
			starCountStr = "0" + PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL").ToString();
		}
		else
		{
			starCountStr = PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL").ToString();
		}
		STAGE_SKIN.label.alignment = TextAnchor.UpperCenter;
		GUI.Label(FormatRect(starCountRect), starCountStr);
		
		// Icons stepped 30 apart but 60 wide, so bronze, silver and gold overlap in a row under
		// the count.
		Rect shuriken1Rect = new Rect(starCountRect.x + 25,starCountRect.y + 40, 60, 60);
		Rect shuriken2Rect = new Rect(starCountRect.x + 55,starCountRect.y + 40, 60, 60);
		Rect shuriken3Rect = new Rect(starCountRect.x + 85,starCountRect.y + 40, 60, 60);
		
		GUI.DrawTexture(FormatRect(shuriken1Rect), shurikenIconImgBronze);
		GUI.DrawTexture(FormatRect(shuriken2Rect), shurikenIconImgSilver);
		GUI.DrawTexture(FormatRect(shuriken3Rect), shurikenIconImgGold);
	}
//----------------------------------------------------------------
	void DrawHighScore()
	{
		int currCH = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER;
		int currSTG = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().STAGE;
		
		MODE_TYPE currMD = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE;
		
		STAGE_SKIN.label.alignment = TextAnchor.UpperCenter;
		// With boxRect (20,30,440,340), this label sits at (220, 227.2), size 242 by 136, before
		// scaling.
		Rect bestLabelRect = new Rect(boxRect.x+200, boxRect.y + (boxRect.height * 0.58f), boxRect.width * 0.55f, boxRect.height * 0.4f);
		bestLabelRect = FormatRect(bestLabelRect);
		GUI.Label(bestLabelRect, "BEST");
		
		Rect bestRect = new Rect(boxRect.x+200, boxRect.y + (boxRect.height * 0.72f), boxRect.width * 0.55f, boxRect.height * 0.4f);
		bestRect = FormatRect(bestRect);
		// Time-based modes show one decimal and count-based modes show whole numbers. Any other
		// MODE, COMBO included, draws no best value.
		switch(currMD)
		{
			case MODE_TYPE.SPEED:
			case MODE_TYPE.REFLEX:
			case MODE_TYPE.MATCH:
				GUI.Label(bestRect, GameObject.FindWithTag("MemoryUtility").GetComponent<MemoryManager>().GetScore(currCH, currSTG).ToString("f1"));
				break;
			case MODE_TYPE.CHAIN:
			case MODE_TYPE.FALL:
			case MODE_TYPE.MIXUP:
				GUI.Label(bestRect, GameObject.FindWithTag("MemoryUtility").GetComponent<MemoryManager>().GetScore(currCH, currSTG).ToString("f0"));
				break;
		}
	}
//----------------------------------------------------------------
	void DrawGSBStandards()
	{
		int currCH = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER;
		int currSTG = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().STAGE;
		
		MODE_TYPE currMD = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE;
		
		
		STAGE_SKIN.label.alignment = TextAnchor.MiddleLeft;
		// Icons sit at 45% of the box width and at 10%, 25% and 40% of its height. Gold lands at
		// (218, 64) for the default box.
		Rect goldMedalImgRect =  new Rect(boxRect.x + (boxRect.width * 0.45f), boxRect.y + (boxRect.height * 0.1f), 90, 90);
		goldMedalImgRect = FormatRect(goldMedalImgRect);
		GUI.DrawTexture(goldMedalImgRect, shurikenIconImgGold);
		Rect silverMedalImgRect =  new Rect(boxRect.x + (boxRect.width * 0.45f), boxRect.y + (boxRect.height * 0.25f), 90, 90);
		silverMedalImgRect = FormatRect(silverMedalImgRect);
		GUI.DrawTexture(silverMedalImgRect, shurikenIconImgSilver);
		Rect bronzeMedalImgRect =  new Rect(boxRect.x + (boxRect.width * 0.45f), boxRect.y + (boxRect.height * 0.4f), 90, 90);
		bronzeMedalImgRect = FormatRect(bronzeMedalImgRect);
		GUI.DrawTexture(bronzeMedalImgRect, shurikenIconImgBronze);
		
		Rect goldStandardRect = new Rect(boxRect.x + (boxRect.width * 0.62f), boxRect.y + (boxRect.height * 0.13f),200,60);
		goldStandardRect = FormatRect(goldStandardRect);
		Rect silverStandardRect = new Rect(boxRect.x + (boxRect.width * 0.62f), boxRect.y + (boxRect.height * 0.3f),200,60);
		silverStandardRect = FormatRect(silverStandardRect);
		Rect bronzeStandardRect = new Rect(boxRect.x + (boxRect.width * 0.62f), boxRect.y + (boxRect.height * 0.46f),200,60);
		bronzeStandardRect = FormatRect(bronzeStandardRect);
		
		// GetStandard searches the chapter settings components again for each medal, so three
		// searches happen on every call.
		GUI.Label(goldStandardRect, "= " + GetStandard(currCH, currSTG, currMD, "GOLD"));
		GUI.Label(silverStandardRect, "= " + GetStandard(currCH, currSTG, currMD, "SILVER"));
		GUI.Label(bronzeStandardRect, "= " + GetStandard(currCH, currSTG, currMD, "BRONZE"));
	}
//---------------------------------------------------------------
	void DrawPlayBtn()
	{
		int currCH = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER;
		int currSTG = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().STAGE;
		
		MODE_TYPE currMD = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE;
		
		// For the default box, the button sits at (86, 213.6), size 120 by 120, before scaling.
		Rect playBtnRect = new Rect(boxRect.x+(boxRect.width * 0.15f), boxRect.y + (boxRect.height * 0.54f),120,120);
		
		playBtnRect = FormatRect(playBtnRect);
		STAGE_SKIN.button.alignment = TextAnchor.MiddleCenter;
		STAGE_SKIN.button.normal.background = blueBtn;
		STAGE_SKIN.button.active.background = redBtn;
		if(GUI.Button(playBtnRect, "PLAY"))
		{
			// The flag is set before the scene load so that the loading panel can draw on the GUI
			// calls that follow.
			isLoading = true;
			InitializeGame();
		}
	}
//---------------------------------------------------------------
	void DrawLevelPreview()
	{
		int currCH = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER;
		int currSTG = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().STAGE;
		
		MODE_TYPE currMD = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE;
		
		Rect previewRect = new Rect(boxRect.x+(boxRect.width * 0.12f), boxRect.y + (boxRect.height * 0.25f),boxRect.width * 0.35f,boxRect.height * 0.28f);
		
		previewRect = FormatRect(previewRect);
		
		// Stage numbers start at 1, so STAGE - 1 indexes the preview array. Stage 1 uses element
		// 0. A chapter other than 1 to 3 draws no preview.
		if(currCH == 1)
		{		
			GUI.DrawTexture(previewRect, ch1levelPreviews[currSTG - 1]);
		}
		else if(currCH == 2)
		{
			GUI.DrawTexture(previewRect, ch2levelPreviews[currSTG - 1]);
		}
		else if(currCH == 3)
		{
			GUI.DrawTexture(previewRect, ch3levelPreviews[currSTG - 1]);
		}
	}
//---------------------------------------------------------------
	void DrawScrollView()
	{
		// The outer rect and the content rect are both scaled. The last two arguments hide the
		// horizontal bar and always show the vertical one.
		scrollPosV2 = GUI.BeginScrollView(FormatRect(scrollPosRect), scrollPosV2, FormatRect(scrollViewRect), false, true);
		
		STAGE_SKIN.button.alignment = TextAnchor.MiddleLeft;
		for(int i = 0; i < svBtnCount; i++)
		{
			
			int currSTG = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().STAGE;
			// The button at index STAGE - 1 is highlighted, so stage 3 highlights the fourth row's
			// predecessor index 2.
			if( i != (currSTG - 1))
			{
				STAGE_SKIN.button.normal.background = svBtnTexture;
				STAGE_SKIN.button.active.background = svBtnTexture;
			}
			else
			{
				STAGE_SKIN.button.normal.background = svBtnHLTexture;
				STAGE_SKIN.button.active.background = svBtnHLTexture;
			}
			
			// Each button is 56 units below the previous one, so index 10 starts at y = 560 inside
			// the scrolled content.
			Rect svbtnRect = new Rect(svBtnStartRect.x, svBtnStartRect.y + (i * svBtnOffset), svBtnStartRect.width, svBtnStartRect.height);
			int currCH = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER;
			int stageNum = i +1;
			string svBtnText = currCH + "-" + stageNum;
			
			if(stageNum > 1)
			{				
				// A stage stays locked until the previous stage has at least one shuriken. For
				// chapter 1, the stage 3 button checks CH1_STG2_pShurCount, and a missing key
				// counts as 0. The lock texture overrides the highlight.
				if(PlayerPrefs.GetInt("CH"+currCH+"_STG"+(stageNum - 1) + "_pShurCount") < 1 )
				{
					STAGE_SKIN.button.normal.background = svBtnLOCKTexture;
					STAGE_SKIN.button.active.background = svBtnLOCKTexture;
				}
			}
			
			// GUI.Button is evaluated first so the button is always drawn. The click only counts
			// when this iteration did not put the lock texture on the skin.
			if(GUI.Button(FormatRect(svbtnRect), svBtnText) && STAGE_SKIN.button.normal.background != svBtnLOCKTexture)
			{
				PlayMenuClick();
				GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().SetGame(currCH, stageNum);
			}
			
			// Called after the button so that the icons are drawn over it.
			DrawStarsOnBtn(i, currCH);
		}
		
		GUI.EndScrollView();
	}
//----------------------------------------------------------------
	void DrawStarsOnBtn(int i, int ch)
	{	
		// On a 230-wide button, the icons are 57.5 square at x = 80.5, 126.5 and 172.5. The third
		// one ends exactly at the right edge.
		Rect firstShurikenRect = new Rect(svBtnStartRect.x + (svBtnStartRect.width * 0.35f), svBtnStartRect.y + (i * svBtnOffset), svBtnStartRect.width*0.25f, svBtnStartRect.width*0.25f);
		Rect secondShurikenRect = new Rect(svBtnStartRect.x + (svBtnStartRect.width * 0.55f), svBtnStartRect.y + (i * svBtnOffset), svBtnStartRect.width*0.25f, svBtnStartRect.width*0.25f);
		Rect thirdShurikenRect = new Rect(svBtnStartRect.x + (svBtnStartRect.width * 0.75f), svBtnStartRect.y + (i * svBtnOffset), svBtnStartRect.width*0.25f, svBtnStartRect.width*0.25f);	
		
		firstShurikenRect = FormatRect(firstShurikenRect);
		secondShurikenRect = FormatRect(secondShurikenRect);
		thirdShurikenRect = FormatRect(thirdShurikenRect);
		
		// Icons are drawn from gold back to bronze, so bronze ends up on top. A count of 0 or any
		// value above 3 draws none.
		switch(GameObject.FindWithTag("MemoryUtility").GetComponent<MemoryManager>().GetShurikenCountForStage(ch,(i+1)))
		{
			case 1:
				GUI.DrawTexture(firstShurikenRect, shurikenIconImgBronze);
				break;
			case 2:
				GUI.DrawTexture(secondShurikenRect, shurikenIconImgSilver);
				GUI.DrawTexture(firstShurikenRect, shurikenIconImgBronze);
				break;
			case 3:
				GUI.DrawTexture(thirdShurikenRect, shurikenIconImgGold);
				GUI.DrawTexture(secondShurikenRect, shurikenIconImgSilver);
				GUI.DrawTexture(firstShurikenRect, shurikenIconImgBronze);
				break;
		}
	}
//----------------------------------------------------------------
	public void OnDojoLiveGUI()
	{		
		GUI.skin = DOJOLIVE_SKIN;	
		
		GUI.DrawTexture(FormatRect(dojoliveBGRect), dojoliveBG);
		
		// The box is titled with dojoliveBtnSelected, so a locked selection shows "? ? ?".
		GUI.Box(FormatRect(boxRect), dojoliveBtnSelected);
	
		DrawPlayBtnDL();
		DrawLevelPreviewDL();
		DrawTopScoresBtn();
		DrawScrollViewDL();
		
		Rect dojoliveBtnImgRect = new Rect(boxRect.x + (boxRect.width * 0.5f), boxRect.y + (boxRect.height * 0.125f), 150, 150);
		GUI.DrawTexture(FormatRect(dojoliveBtnImgRect), dojoLiveBtn);
		
		DOJOLIVE_SKIN.button.normal.background = openfeintBtn;
		DOJOLIVE_SKIN.button.active.background = openfeintBtn;
		if(GUI.Button(FormatRect(openfeintBtnRect), ""))
		{
			// The object tagged OpenFeintUtility must exist when this is clicked, or the lookup
			// returns null.
			GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().LaunchOFDashboard();
		}
		
		if(isLoading)
		{
			GUI.DrawTexture(FormatRect(loadingRect), loadingBG);
			GUI.Label(FormatRect(loadingRect), loadingStr);
		}
	}
//--------------------------------------------------------------
	void DrawPlayBtnDL()
	{
		int currCH = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER;
		int currSTG = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().STAGE;
		
		MODE_TYPE currMD = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE;
		
		// Same position and styling as the stage screen's play button, but on the live skin.
		Rect playBtnRect = new Rect(boxRect.x+(boxRect.width * 0.15f), boxRect.y + (boxRect.height * 0.54f),120,120);
		
		playBtnRect = FormatRect(playBtnRect);
		DOJOLIVE_SKIN.button.alignment = TextAnchor.MiddleCenter;
		DOJOLIVE_SKIN.button.normal.background = blueBtn;
		DOJOLIVE_SKIN.button.active.background = redBtn;
		if(GUI.Button(playBtnRect, "PLAY"))
		{
			isLoading = true;
			InitializeGame();
		}
	}
//-------------------------------------------------------------
	void DrawScrollViewDL()
	{
		scrollPosV2DL = GUI.BeginScrollView(FormatRect(scrollPosRectDL), scrollPosV2DL, FormatRect(scrollViewRectDL), false, true);
		
		// All 15 buttons are drawn. Only the first 6, 7 or 9 react, depending on the saved
		// shuriken total.
		for(int i = 0; i < svBtnCountDL; i++)
		{
			
			int currSTG = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().STAGE;
			if( i != (currSTG - 1))
			{
				DOJOLIVE_SKIN.button.normal.background = svBtnTexture;
				DOJOLIVE_SKIN.button.active.background = svBtnTexture;
			}
			else
			{
				DOJOLIVE_SKIN.button.normal.background = svBtnHLTexture;
				DOJOLIVE_SKIN.button.active.background = svBtnHLTexture;
			}
			// Spaced with the stage screen's svBtnStartRect and svBtnOffset, 56 apart, which fills
			// the 840-high content.
			Rect svbtnRect = new Rect(svBtnStartRect.x, svBtnStartRect.y + (i * svBtnOffset), svBtnStartRect.width, svBtnStartRect.height);
			int stageNum = i +1;
			string svBtnText = GetButtonText(stageNum);
			

			if(GUI.Button(FormatRect(svbtnRect), svBtnText))
			{
			
				// The thresholds match GetButtonText: 200 opens stages up to 9, 100 opens up to 7,
				// and below that only 1 to 6 respond. Clicks above the limit play no sound and
				// change nothing.
				if(PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL") >= 200)
				{
					if(stageNum <= 9)
					{
						GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().SetGame(0,stageNum);
						// SetDLBtn has to follow SetGame because it reads the STAGE just stored to
						// relabel the box.
						SetDLBtn();
						PlayMenuClick();
		
					}
				}
				else if(PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL") >= 100)
				{
					if(stageNum <= 7)
					{
						GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().SetGame(0,stageNum);
						SetDLBtn();
						PlayMenuClick();
		
					}
				}
				else
				{
					if(stageNum <= 6)
					{
						GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().SetGame(0,stageNum);
						SetDLBtn();
						PlayMenuClick();
		
					}
				}
			}
		}
		
		GUI.EndScrollView();
	}
//------------------------------------------------------
	void DrawLevelPreviewDL()
	{
		int currCH = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().CHAPTER;
		int currSTG = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().STAGE;
		
		MODE_TYPE currMD = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE;
		
		Rect previewRect = new Rect(boxRect.x+(boxRect.width * 0.125f), boxRect.y + (boxRect.height * 0.25f),boxRect.width * 0.35f,boxRect.height * 0.275f);
		
		previewRect = FormatRect(previewRect);
		
		// Indexed by STAGE - 1. Since the live list selects at most stage 9, the array needs at
		// least nine previews.
		GUI.DrawTexture(previewRect, dojoLivePreviews[GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().STAGE - 1]);
	}
//-----------------------------------------
	public void SetDLBtn()
	{
		// Must stay in step with GetButtonText, because DrawTopScoresBtn matches these exact
		// strings. Stages 7 to 9 become "? ? ?" below their shuriken threshold, and so does any
		// stage outside 1 to 9.
		switch(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().STAGE)
		{
			case 1:
				dojoliveBtnSelected = "SPEED";
				break;
			case 2:
				dojoliveBtnSelected = "FALL";
				break;
			case 3:
				dojoliveBtnSelected = "CHAIN";
				break;
			case 4:
				dojoliveBtnSelected = "MATCH";
				break;
			case 5:
				dojoliveBtnSelected = "REFLEX";
				break;
			case 6:
				dojoliveBtnSelected = "MIXUP";
				break;
			case 7:
				if(PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL") >= 100)
				{
					dojoliveBtnSelected = "I-STONE";
				}
				else
				{
					dojoliveBtnSelected = "? ? ?";
				}
				break;
			case 8:
				if(PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL") >= 200)
				{
					dojoliveBtnSelected = "FLOAT";
				}
				else
				{
					dojoliveBtnSelected = "? ? ?";
				}
				break;
			case 9:
				if(PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL") >= 200)
				{
					dojoliveBtnSelected = "COMBO";
				}
				else
				{
					dojoliveBtnSelected = "? ? ?";
				}
				break;
			default:
				dojoliveBtnSelected = "? ? ?";
				break;
		}
	}
//----------------------------------------	
	void DrawTopScoresBtn()
	{
		DOJOLIVE_SKIN.button.normal.background = svBtnTexture;
		DOJOLIVE_SKIN.button.active.background = svBtnHLTexture;
		
		string tempMmGetScore = string.Empty;

		Rect topScoresRect = new Rect(boxRect.x + (boxRect.width*0.5f), boxRect.y+(boxRect.height*0.55f),boxRect.width * 0.35f,boxRect.height* 0.3f);
		topScoresRect = FormatRect(topScoresRect);
		
		// "? ? ?" matches no case, so locked selections get no top-scores button.
		switch(dojoliveBtnSelected)
		{
			case "SPEED":
				if(GUI.Button(topScoresRect,"TOP\nSCORES"))
				{
					// Each case opens the dashboard on the leaderboard id member that matches the
					// selected mode.
					GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().LaunchOFDashboardWithLdr(GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().speedLBID);
				}
				tempMmGetScore = GameObject.FindWithTag("MemoryUtility").GetComponent<MemoryManager>().speedDLKeyName;
				break;
			case "CHAIN":
				if(GUI.Button(topScoresRect,"TOP\nSCORES"))
				{
					GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().LaunchOFDashboardWithLdr(GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().chainLBID);
				}
				tempMmGetScore = GameObject.FindWithTag("MemoryUtility").GetComponent<MemoryManager>().chainDLKeyName;
				break;
			case "REFLEX":
				if(GUI.Button(topScoresRect,"TOP\nSCORES"))
				{
					GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().LaunchOFDashboardWithLdr(GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().reflexLBID);
				}
				tempMmGetScore = GameObject.FindWithTag("MemoryUtility").GetComponent<MemoryManager>().reflexDLKeyName;
				break;
			case "FALL":
				if(GUI.Button(topScoresRect,"TOP\nSCORES"))
				{
					GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().LaunchOFDashboardWithLdr(GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().fallLBID);
				}
				tempMmGetScore = GameObject.FindWithTag("MemoryUtility").GetComponent<MemoryManager>().fallDLKeyName;
				break;
			case "MATCH":
				if(GUI.Button(topScoresRect,"TOP\nSCORES"))
				{
					GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().LaunchOFDashboardWithLdr(GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().matchLBID);
				}
				tempMmGetScore = GameObject.FindWithTag("MemoryUtility").GetComponent<MemoryManager>().matchDLKeyName;
				break;
			case "MIXUP":
				if(GUI.Button(topScoresRect,"TOP\nSCORES"))
				{
					GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().LaunchOFDashboardWithLdr(GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().mixupLBID);
				}
				tempMmGetScore = GameObject.FindWithTag("MemoryUtility").GetComponent<MemoryManager>().mixupDLKeyName;
				break;
			case "I-STONE":
				if(GUI.Button(topScoresRect,"TOP\nSCORES"))
				{
					GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().LaunchOFDashboardWithLdr(GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().iStoneLBID);
				}
				tempMmGetScore = GameObject.FindWithTag("MemoryUtility").GetComponent<MemoryManager>().iStoneDLKeyName;
				break;
			case "FLOAT":
				if(GUI.Button(topScoresRect,"TOP\nSCORES"))
				{
					GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().LaunchOFDashboardWithLdr(GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().floatLBID);
				}
				tempMmGetScore = GameObject.FindWithTag("MemoryUtility").GetComponent<MemoryManager>().floatDLKeyName;
				break;
			case "COMBO":
				if(GUI.Button(topScoresRect,"TOP\nSCORES"))
				{
					GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().LaunchOFDashboardWithLdr(GameObject.FindWithTag("OpenFeintUtility").GetComponent<OpenFeintManager>().comboLBID);
				}
				tempMmGetScore = GameObject.FindWithTag("MemoryUtility").GetComponent<MemoryManager>().comboDLKeyName;
				break;

		}
		
	}
//----------------------------------------------------------------------
	public void OnBonusGUI()
	{		
		
		GUI.skin = MODE_SKIN;
		GUI.DrawTexture(FormatRect(bonusScreenBGRect), bonusScreenBG);
		
		MODE_SKIN.button.normal.background = blueBtn;
		MODE_SKIN.button.active.background = redBtn;
		// The first bonus is always offered here. It selects chapter -1 stage 1 and loads at once,
		// without the click sound or loading panel that the PLAY buttons show.
		if(GUI.Button(FormatRect(iStoneBonusBtnRect), "1"))
		{
			GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().SetGame(-1, 1);
			InitializeGame();
		}
		// The second bonus appears only at 200 shurikens. Reaching this screen at all already
		// needs 100.
		if(PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL") >= 200 )
		{
			if(GUI.Button(FormatRect(airTallismanBonusBtnRect), "2"))
			{
				GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().SetGame(-1, 2);
				InitializeGame();
			}
		}
	}
	
	
//-------------------------------------------------------------
	Rect FormatRect(Rect inputRect)
	{
		// Scales each axis separately from 800x480 to the screen. On a 1280x720 screen, x is
		// multiplied by 1.6 and y by 1.5, so a 120x120 button becomes 192x180 and (335,300) moves
		// to (536,450).
		Rect sourceRes = new Rect(0,0,800,480);
		Rect newRes = new Rect(0,0,Screen.width,Screen.height);
		Rect finalRect = new Rect(0,0,0,0);
		
		// Rect equality compares position and size. On an exactly 800x480 screen, the input is
		// returned unchanged.
		if(sourceRes != newRes)
		{
			// A zero coordinate stays zero, which is also what the scaling formula would give.
			if(inputRect.x != 0)
			{
				finalRect.x = (inputRect.x / sourceRes.width) * newRes.width;
			}
			else
			{
				finalRect.x = 0;
			}
			if(inputRect.y != 0)
			{
				finalRect.y = (inputRect.y / sourceRes.height) * newRes.height;
			}
			else
			{
				finalRect.y = 0;
			}
			
			finalRect.width = (inputRect.width / sourceRes.width) * newRes.width;
			finalRect.height = (inputRect.height / sourceRes.height) * newRes.height;
		}
		else
		{
			finalRect = inputRect;
		}
		
		return (finalRect);
	}
//------------------------------------------------------------
	void InitializeGame()
	{
        // Loads the scene by name, so GameMode must be in the build's scene list. Nothing is
        // passed here; the choice was made earlier only through SetGame.
        Application.LoadLevel("GameMode");
	}

	/// <summary>
	/// Label for a live list button. Stages 7 to 9 reveal their name only at the same totals that
	/// DrawScrollViewDL uses to allow selection. Numbers 10 and up fall to the default "? ? ?".
	/// </summary>
	string GetButtonText(int stg)
	{
		string returnStr = string.Empty;
		
		switch(stg)
		{
			case 1:
				returnStr = "SPEED";
				break;
			case 2:
				returnStr = "FALL";
				break;
			case 3:
				returnStr = "CHAIN";
				break;
			case 4:
				returnStr = "MATCH";
				break;
			case 5:
				returnStr = "REFLEX";
				break;
			case 6:
				returnStr = "MIXUP";
				break;
			case 7:
				if(PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL") >= 100)
				{
					returnStr = "I-STONE";
				}
				else
				{
					returnStr = "? ? ?";
				}
				break;
			case 8:
				if(PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL") >= 200)
				{
					returnStr = "FLOAT";
				}
				else
				{
					returnStr = "? ? ?";
				}
				break;
			case 9:
				if(PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL") >= 200)
				{
					returnStr = "COMBO";
				}
				else
				{
					returnStr = "? ? ?";
				}
				break;
			default:
				returnStr = "? ? ?";
				break;
		}
		return returnStr;
		
	}
	
	public string GetStandard(int ch, int stg, MODE_TYPE md, string medalType)
	{
		// If no level data entry matches, standardStr stays empty and the caller's label reads
		// just "= ". The same happens for modes without a case here and for unknown medal names.
		float standard = -1;
		string standardStr = string.Empty;
		
		switch(md)
		{
			case MODE_TYPE.SPEED:
				SpeedModeLevelData [] tempSMLD;
				
				switch(ch)
				{
					case 1:
						// GameObject.Find returns null when no active object has that name, so the
						// CHAPTERn_SETTINGS object must exist or GetComponents throws.
						tempSMLD = GameObject.Find("CHAPTER1_SETTINGS").GetComponents<SpeedModeLevelData>();
						break;
					case 2:
						tempSMLD = GameObject.Find("CHAPTER2_SETTINGS").GetComponents<SpeedModeLevelData>();
						break;
					case 3:
						tempSMLD = GameObject.Find("CHAPTER3_SETTINGS").GetComponents<SpeedModeLevelData>();
						break;
					// Any chapter outside 1 to 3, such as the 0 or -1 used by live and bonus play,
					// reads chapter 1's settings. An entry then matches only if its Chapter equals
					// that value.
					default:
						tempSMLD = GameObject.Find("CHAPTER1_SETTINGS").GetComponents<SpeedModeLevelData>();
						break;
				}
				
				// The whole array is scanned without stopping. If several components share the
				// same Chapter and Stage, the last one wins.
				for(int i = 0; i < tempSMLD.Length; i++)
				{
					if(tempSMLD[i].Chapter == ch && tempSMLD[i].Stage == stg)
					{
						switch(medalType)
						{
							case "GOLD":
								standard = tempSMLD[i].goldTime;
								// Time standards use one decimal, so 12 shows as "12.0".
								standardStr = standard.ToString("f1");
								break;
							case "SILVER":
								standard = tempSMLD[i].silverTime;
								standardStr = standard.ToString("f1");
								break;
							case "BRONZE":
								standard = tempSMLD[i].bronzeTime;
								standardStr = standard.ToString("f1");
								break;
						}
					}
				}
				break;
				
			case MODE_TYPE.CHAIN:
				ChainModeLevelData [] tempCMLD;
				
				switch(ch)
				{
					case 1:
						tempCMLD = GameObject.Find("CHAPTER1_SETTINGS").GetComponents<ChainModeLevelData>();
						break;
					case 2:
						tempCMLD = GameObject.Find("CHAPTER2_SETTINGS").GetComponents<ChainModeLevelData>();
						break;
					case 3:
						tempCMLD = GameObject.Find("CHAPTER3_SETTINGS").GetComponents<ChainModeLevelData>();
						break;
					default:
						tempCMLD = GameObject.Find("CHAPTER1_SETTINGS").GetComponents<ChainModeLevelData>();
						break;
				}
				
				for(int i = 0; i < tempCMLD.Length; i++)
				{
					if(tempCMLD[i].Chapter == ch && tempCMLD[i].Stage == stg)
					{
						switch(medalType)
						{
							case "GOLD":
								standard = tempCMLD[i].goldTarget;
								// Targets use plain float formatting, so 25 shows as "25" and 2.5
								// as "2.5".
								standardStr = standard.ToString();
								break;
							case "SILVER":
								standard = tempCMLD[i].silverTarget;
								standardStr = standard.ToString();
								break;
							case "BRONZE":
								standard = tempCMLD[i].bronzeTarget;
								standardStr = standard.ToString();
								break;
						}
					}
				}
				break;
			case MODE_TYPE.REFLEX:
				ReflexModeLevelData [] tempRMLD;
				
				switch(ch)
				{
					case 1:
						tempRMLD = GameObject.Find("CHAPTER1_SETTINGS").GetComponents<ReflexModeLevelData>();
						break;
					case 2:
						tempRMLD = GameObject.Find("CHAPTER2_SETTINGS").GetComponents<ReflexModeLevelData>();
						break;
					case 3:
						tempRMLD = GameObject.Find("CHAPTER3_SETTINGS").GetComponents<ReflexModeLevelData>();
						break;
					default:
						tempRMLD = GameObject.Find("CHAPTER1_SETTINGS").GetComponents<ReflexModeLevelData>();
						break;
				}
				
				for(int i = 0; i < tempRMLD.Length; i++)
				{
					if(tempRMLD[i].Chapter == ch && tempRMLD[i].Stage == stg)
					{
						switch(medalType)
						{
							case "GOLD":
								standard = tempRMLD[i].goldTime;
								standardStr = standard.ToString("f1");
								break;
							case "SILVER":
								standard = tempRMLD[i].silverTime;
								standardStr = standard.ToString("f1");
								break;
							case "BRONZE":
								standard = tempRMLD[i].bronzeTime;
								standardStr = standard.ToString("f1");
								break;
						}
					}
				}
				break;
			case MODE_TYPE.FALL:
				FallModeLevelData [] tempFMLD;
				
				switch(ch)
				{
					case 1:
						tempFMLD = GameObject.Find("CHAPTER1_SETTINGS").GetComponents<FallModeLevelData>();
						break;
					case 2:
						tempFMLD = GameObject.Find("CHAPTER2_SETTINGS").GetComponents<FallModeLevelData>();
						break;
					case 3:
						tempFMLD = GameObject.Find("CHAPTER3_SETTINGS").GetComponents<FallModeLevelData>();
						break;
					default:
						tempFMLD = GameObject.Find("CHAPTER1_SETTINGS").GetComponents<FallModeLevelData>();
						break;
				}
				
				for(int i = 0; i < tempFMLD.Length; i++)
				{
					if(tempFMLD[i].Chapter == ch && tempFMLD[i].Stage == stg)
					{
						switch(medalType)
						{
							case "GOLD":
								standard = tempFMLD[i].goldTarget;
								standardStr = standard.ToString();
								break;
							case "SILVER":
								standard = tempFMLD[i].silverTarget;
								standardStr = standard.ToString();
								break;
							case "BRONZE":
								standard = tempFMLD[i].bronzeTarget;
								standardStr = standard.ToString();
								break;
						}
					}
				}
				break;
			case MODE_TYPE.MATCH:
				MatchModeLevelData [] tempMMLD;
				switch(ch)
				{
					case 1:
						tempMMLD = GameObject.Find("CHAPTER1_SETTINGS").GetComponents<MatchModeLevelData>();
						break;
					case 2:
						tempMMLD = GameObject.Find("CHAPTER2_SETTINGS").GetComponents<MatchModeLevelData>();
						break;
					case 3:
						tempMMLD = GameObject.Find("CHAPTER3_SETTINGS").GetComponents<MatchModeLevelData>();
						break;
					default:
						tempMMLD = GameObject.Find("CHAPTER1_SETTINGS").GetComponents<MatchModeLevelData>();
						break;
				}
				
				for(int i = 0; i < tempMMLD.Length; i++)
				{
					if(tempMMLD[i].Chapter == ch && tempMMLD[i].Stage == stg)
					{
						switch(medalType)
						{
							case "GOLD":
								standard = tempMMLD[i].goldTime;
								standardStr = standard.ToString("f1");
								break;
							case "SILVER":
								standard = tempMMLD[i].silverTime;
								standardStr = standard.ToString("f1");
								break;
							case "BRONZE":
								standard = tempMMLD[i].bronzeTime;
								standardStr = standard.ToString("f1");
								break;
						}
					}
				}
				break;
			case MODE_TYPE.MIXUP:
				MixupModeLevelData [] tempMxMLD;
				switch(ch)
				{
					case 1:
						tempMxMLD = GameObject.Find("CHAPTER1_SETTINGS").GetComponents<MixupModeLevelData>();
						break;
					case 2:
						tempMxMLD = GameObject.Find("CHAPTER2_SETTINGS").GetComponents<MixupModeLevelData>();
						break;
					case 3:
						tempMxMLD = GameObject.Find("CHAPTER3_SETTINGS").GetComponents<MixupModeLevelData>();
						break;
					default:
						tempMxMLD = GameObject.Find("CHAPTER1_SETTINGS").GetComponents<MixupModeLevelData>();
						break;
				}
				
				for(int i = 0; i < tempMxMLD.Length; i++)
				{
					if(tempMxMLD[i].Chapter == ch && tempMxMLD[i].Stage == stg)
					{
						switch(medalType)
						{
							case "GOLD":
								standard = tempMxMLD[i].goldCorrect;
								standardStr = standard.ToString();
								break;
							case "SILVER":
								standard = tempMxMLD[i].silverCorrect;
								standardStr = standard.ToString();
								break;
							case "BRONZE":
								standard = tempMxMLD[i].bronzeCorrect;
								standardStr = standard.ToString();
								break;
						}
					}
				}
				break;
			// COMBO reads time fields but formats them like targets, so 30.5 shows as "30.5" and
			// 30 as "30".
			case MODE_TYPE.COMBO:
				ComboModeLevelData [] tempCoMLD;
				switch(ch)
				{
					case 1:
						tempCoMLD = GameObject.Find("CHAPTER1_SETTINGS").GetComponents<ComboModeLevelData>();
						break;
					case 2:
						tempCoMLD = GameObject.Find("CHAPTER2_SETTINGS").GetComponents<ComboModeLevelData>();
						break;
					case 3:
						tempCoMLD = GameObject.Find("CHAPTER3_SETTINGS").GetComponents<ComboModeLevelData>();
						break;
					default:
						tempCoMLD = GameObject.Find("CHAPTER1_SETTINGS").GetComponents<ComboModeLevelData>();
						break;
				}
				
				for(int i = 0; i < tempCoMLD.Length; i++)
				{
					if(tempCoMLD[i].Chapter == ch && tempCoMLD[i].Stage == stg)
					{
						switch(medalType)
						{
							case "GOLD":
								standard = tempCoMLD[i].goldTime;
								standardStr = standard.ToString();
								break;
							case "SILVER":
								standard = tempCoMLD[i].silverTime;
								standardStr = standard.ToString();
								break;
							case "BRONZE":
								standard = tempCoMLD[i].bronzeTime;
								standardStr = standard.ToString();
								break;
						}
					}
				}
				break;
					
		}
		
		return standardStr;
	}
}
