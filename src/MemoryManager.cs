/*
 * Keeps per-stage and per-mode player records in PlayerPrefs and submits leaderboard scores. Start
 * seeds each expected key with zero only when it is absent, so later reads get a defined value and
 * existing progress is kept; the object also survives scene loads. SaveScore is the entry point
 * for results: a positive chapter updates the stage record and shuriken count, chapter 0 forwards
 * the score to a leaderboard component, and chapter -1 updates bonus-mode records. Stage keys
 * follow the pattern CH{chapter}_STG{stage}_..., which GetScore, GetShurikenCountForStage and the
 * shuriken total rebuild the same way.
 */
using UnityEngine;

public class MemoryManager : MonoBehaviour 
{
	/// <summary>
	/// These key names are public, so the Inspector can change them. Start, SaveScore and callers
	/// of GetScoreDL must all use the same strings.
	/// </summary>
	public string speedDLKeyName = "SPEED_DL_SCORE";
	public string chainDLKeyName = "CHAIN_DL_SCORE";
	public string reflexDLKeyName = "REFLEX_DL_SCORE";
	public string fallDLKeyName = "FALL_DL_SCORE";
	public string matchDLKeyName = "MATCH_DL_SCORE";
	public string mixupDLKeyName = "MIXUP_DL_SCORE";
	public string iStoneDLKeyName = "ISTONE_DL_SCORE";
	public string floatDLKeyName = "FLOAT_DL_SCORE";
	public string comboDLKeyName = "COMBO_DL_SCORE";
	public string iStoneBonusKeyName = "ISTONE_BONUS_SCORE";
	public string iStoneBonusMinKeyName = "ISTONE_BONUS_TIME_MIN";
	public string iStoneBonusSecKeyName = "ISTONE_BONUS_TIME_SEC";
	public string floatBonusKeyName = "FLOAT_BONUS_SCORE";
	
	public string newPostBeenViewed_Str = "NewPostViewed";
	
	/// <summary>
	/// This is the stage scroll position key. SplashScreenScript resets the same literal, StgSVPos,
	/// to 0 on every launch.
	/// </summary>
	private string stageSVPos = "StgSVPos";
	
	/// <summary>
	/// These bound both the seeding loop and the shuriken total: chapters 1..3 and stages 1..50
	/// give 150 stages and 300 per-stage keys.
	/// </summary>
	static private int CHAPTER_COUNT = 3;
	static private int STAGE_COUNT = 50;
	// Use this for initialization
	void Start () 
	{
		// Keeps this component alive across scene loads, so the same instance handles saves in
		// every scene.
		DontDestroyOnLoad(transform.gameObject);
		
		for(int chptr = 1; chptr < CHAPTER_COUNT + 1; chptr++)
		{
			for(int stg = 1; stg < STAGE_COUNT + 1; stg++)
			{
				// For chapter 2, stage 7 this builds CH2_STG7_pScore. Only missing keys are
				// written, so saved records survive each launch.
				string saveTitle = "CH" + chptr + "_STG" + stg + "_pScore";
				if(!PlayerPrefs.HasKey(saveTitle))
				{
					PlayerPrefs.SetFloat(saveTitle, 0);
				}
				
				string shurCount_str = "CH" + chptr + "_STG" + stg + "_pShurCount";
				
				//Initialize Shuriken Count to start a 0 for every stage
				if(!PlayerPrefs.HasKey(shurCount_str))
				{
					PlayerPrefs.SetInt(shurCount_str, 0);
				}
			}
		}
		
#region DRAGON_LEGEND_KEYS AND VALUES	
		//Shuriken Count
		if(!PlayerPrefs.HasKey("PLAYER_SHURIKEN_TOTAL"))
		{
			PlayerPrefs.SetInt("PLAYER_SHURIKEN_TOTAL", 0);
		}
		
		//Speed
		if(!PlayerPrefs.HasKey(speedDLKeyName))
		{
			PlayerPrefs.SetFloat(speedDLKeyName, 0);
		}
		
		//Chain
		if(!PlayerPrefs.HasKey(chainDLKeyName))
		{
			PlayerPrefs.SetFloat(chainDLKeyName, 0);
		}
		
		//Reflex
		if(!PlayerPrefs.HasKey(reflexDLKeyName))
		{
			PlayerPrefs.SetFloat(reflexDLKeyName, 0);
		}
		
		//Fall
		if(!PlayerPrefs.HasKey(fallDLKeyName))
		{
			PlayerPrefs.SetFloat(fallDLKeyName, 0);
		}
		
		//Match
		if(!PlayerPrefs.HasKey(matchDLKeyName))
		{
			PlayerPrefs.SetFloat(matchDLKeyName, 0);
		}
		
		//Mixup
		if(!PlayerPrefs.HasKey(mixupDLKeyName))
		{
			PlayerPrefs.SetFloat(mixupDLKeyName, 0);
		}
		
		//iStone
		if(!PlayerPrefs.HasKey(iStoneDLKeyName))
		{
			PlayerPrefs.SetInt(iStoneDLKeyName, 0);
		}
		
		//Float
		if(!PlayerPrefs.HasKey(floatDLKeyName))
		{
			PlayerPrefs.SetInt(floatDLKeyName, 0);
		}
		
		//iStoneBonusScore
		if(!PlayerPrefs.HasKey(iStoneBonusKeyName))
		{
			PlayerPrefs.SetInt(iStoneBonusKeyName, 0);
		}
		
		//iStoneBonusTime
		if(!PlayerPrefs.HasKey(iStoneBonusMinKeyName))
		{
			PlayerPrefs.SetInt(iStoneBonusMinKeyName, 0);
		}
		
		//iStoneBonusTime
		if(!PlayerPrefs.HasKey(iStoneBonusSecKeyName))
		{
			PlayerPrefs.SetFloat(iStoneBonusSecKeyName, 0);
		}		
		
		//floatBonusScore
		if(!PlayerPrefs.HasKey(floatBonusKeyName))
		{
			PlayerPrefs.SetInt(floatBonusKeyName, 0);
		}
		
		//Stage Scroll X Position
		if(!PlayerPrefs.HasKey(stageSVPos))
		{
			PlayerPrefs.SetFloat(stageSVPos, 0);
		}
		
		if(!PlayerPrefs.HasKey(newPostBeenViewed_Str))
		{
			PlayerPrefs.SetInt(newPostBeenViewed_Str, 0);
		}
#endregion			
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Outside the MainMenu scene the object is renamed. The name check stops the rename from
		// repeating every frame.
		if(Application.loadedLevelName != "MainMenu" && name != "MemoryUtility_X")
		{
			name = "MemoryUtility_X";
		}
	}
	
	///<summary>
	/// Saves the score.
	///</summary>
    ///<param name="mode">Mode.</param>
	public void SaveScore(int chpt, int stage, MODE_TYPE mode, float playerNewScore, int shurikenCount)
	{
		// chpt chooses the path: a positive value is a story stage, 0 is a leaderboard submission
		// and -1 is a bonus record. Any other negative value does nothing.
		if(chpt > 0)
		{
			string saveTitle = "CH" + chpt + "_STG" + stage + "_pScore";
			string shurCount_str = "CH" + chpt + "_STG" + stage + "_pShurCount";
			
			switch(mode)
			{
				// Higher is better for these modes: with 40 stored, a new 55 replaces it and a new
				// 30 is ignored.
				case MODE_TYPE.CHAIN:
				case MODE_TYPE.FALL:
				case MODE_TYPE.MIXUP:
				//------------------------------------------------
					Debug.Log (PlayerPrefs.GetFloat(saveTitle));
					if(PlayerPrefs.GetFloat(saveTitle) < playerNewScore)
					{
						PlayerPrefs.SetFloat(saveTitle, playerNewScore);
						Debug.Log(saveTitle + " Saved");
						PlayerPrefs.SetInt(shurCount_str, shurikenCount);
						Debug.Log(shurCount_str + " Saved");
						// The stage's shuriken count is written only with a new record. The grand
						// total is then recomputed from all 150 stage keys.
						GetShurikenCountTotal();
					}
					else
					{
						Debug.Log(saveTitle + " Not Saved");
						Debug.Log(shurCount_str + " Not Saved");
					}
					break;
					
				// Lower is better here, and a stored 0 means no record yet. With 12.5 stored, a
				// new 10.2 is saved; with 0 stored, any value is saved.
				case MODE_TYPE.SPEED:
				case MODE_TYPE.REFLEX:
				case MODE_TYPE.MATCH:
				case MODE_TYPE.COMBO:
				//------------------------------------------------
					Debug.Log (PlayerPrefs.GetFloat(saveTitle));
					if(PlayerPrefs.GetFloat(saveTitle) > playerNewScore || PlayerPrefs.GetFloat(saveTitle) == 0)
					{
						PlayerPrefs.SetFloat(saveTitle, playerNewScore);
						Debug.Log(saveTitle + " Saved");
						
						PlayerPrefs.SetInt(shurCount_str, shurikenCount);
						Debug.Log(shurCount_str + " Saved");
						GetShurikenCountTotal();
					}
					else
					{
						Debug.Log(saveTitle + " Not Saved");
						Debug.Log(shurCount_str + " Not Saved");
					}
					break;
			}	
		}
		
		else
		if(chpt == 0)
		{
			//AUTO SAVE TO OPEN FEINT LEADERBOARDS
			switch(mode)
			{
				// Nothing is stored locally on this path. Each case looks up the utility object by
				// name on every call, so that object must be active and carry the leaderboard
				// component.
				case MODE_TYPE.CHAIN:
				case MODE_TYPE.FALL:
				case MODE_TYPE.MIXUP:
				//------------------------------------------------
					GameObject.Find("OpenFeintUtility").GetComponent<OpenFeintManager>().SubmitLeaderboardScoreDL((int)playerNewScore, mode);//AUTO SAVE OPENFEINT LEADERBOARD
					break;
					
				// Timed scores are multiplied by 100 and truncated to an int, so 12.345 is
				// submitted as 1234. The other modes are only truncated.
				case MODE_TYPE.SPEED:
					GameObject.Find("OpenFeintUtility").GetComponent<OpenFeintManager>().SubmitLeaderboardScoreDL((int)(playerNewScore * 100), mode);//AUTO SAVE OPENFEINT LEADERBOARD
					break;
					
				case MODE_TYPE.REFLEX:
					GameObject.Find("OpenFeintUtility").GetComponent<OpenFeintManager>().SubmitLeaderboardScoreDL((int)(playerNewScore * 100), mode);//AUTO SAVE OPENFEINT LEADERBOARD
					break;
					
				case MODE_TYPE.MATCH:
					GameObject.Find("OpenFeintUtility").GetComponent<OpenFeintManager>().SubmitLeaderboardScoreDL((int)(playerNewScore * 100), mode);//AUTO SAVE OPENFEINT LEADERBOARD
					break;
					
				case MODE_TYPE.IND_TARGET:
					GameObject.Find("OpenFeintUtility").GetComponent<OpenFeintManager>().SubmitLeaderboardScoreDL((int)playerNewScore, mode);//AUTO SAVE OPENFEINT LEADERBOARD
					break;
					
				case MODE_TYPE.FLOAT:
					GameObject.Find("OpenFeintUtility").GetComponent<OpenFeintManager>().SubmitLeaderboardScoreDL((int)playerNewScore, mode);//AUTO SAVE OPENFEINT LEADERBOARD
					break;
					
				case MODE_TYPE.COMBO:
					GameObject.Find("OpenFeintUtility").GetComponent<OpenFeintManager>().SubmitLeaderboardScoreDL((int)(playerNewScore * 100), mode);//AUTO SAVE OPENFEINT LEADERBOARD
					break;
			}
		}
		
		//EXTRA GAME MODE BONUS SAVES
		if(chpt == -1)
		{
			if(mode == MODE_TYPE.IND_TARGET)
			{
				// The stored bonus is an int and is compared with the float score. A stored 0
				// counts as no record, so any score replaces it.
				if(PlayerPrefs.GetInt(iStoneBonusKeyName) < playerNewScore || PlayerPrefs.GetInt(iStoneBonusKeyName) == 0)
				{
					PlayerPrefs.SetInt(iStoneBonusKeyName, (int)playerNewScore);
					Debug.Log (iStoneBonusKeyName + " Saved");
					
					// The best time is saved only together with a new best score. It is read from
					// the Stopwatch on the object tagged GameMode.
					SaveIStoneTime(
						(int)(GameObject.FindWithTag("GameMode").GetComponent<Stopwatch>().minutes),
						GameObject.FindWithTag("GameMode").GetComponent<Stopwatch>().seconds
					);
				}
				else
				{
					Debug.Log (iStoneBonusKeyName + " Not Saved");
				}
			}
			else
			if(mode == MODE_TYPE.FLOAT)
			{
				if(PlayerPrefs.GetInt(floatBonusKeyName) < playerNewScore || PlayerPrefs.GetInt(floatBonusKeyName) == 0)
				{
					PlayerPrefs.SetInt(floatBonusKeyName, (int)playerNewScore);
					Debug.Log (floatBonusKeyName + " Saved");
				}
				else
				{
					Debug.Log (floatBonusKeyName + " Not Saved");
				}
			}
		}
	}
	
	///<summary>
	/// Saves the iStoneBonus time sec/min
	///</summary>
	///<param name="min">minutes</param>
	///<param name="sec">seconds</param>
	public void SaveIStoneTime(int min, float sec)
	{
		// Only keys that already exist are written. Start seeds both keys, so this relies on Start
		// having run.
		if(PlayerPrefs.HasKey(iStoneBonusMinKeyName))
		{
			PlayerPrefs.SetInt(iStoneBonusMinKeyName, min);
		}
		if(PlayerPrefs.HasKey(iStoneBonusSecKeyName))
		{
			PlayerPrefs.SetFloat(iStoneBonusSecKeyName, sec);
		}
	}
	
	///<summary>
	/// Gets the score.
	///</summary>
	///<returns>The score.</returns>
	///<param name="chpt">Chpt.</param>
	///<param name="stage">Stage.</param>
	public float GetScore(int chpt, int stage)
	{
		// A stage that was never seeded or saved returns the PlayerPrefs default of 0.
		string saveTitle = "CH" + chpt + "_STG" + stage + "_pScore";
		return PlayerPrefs.GetFloat(saveTitle);
	}
	
	///<summary>
	/// Gets the dL score.
	///</summary>
	///<returns>The dL score.</returns>
	///<param name="keyName">Key name.</param>
	public int GetScoreDL(string keyName)
	{
		// Reads any key as an int; the caller supplies the key name.
		return PlayerPrefs.GetInt(keyName);
	}

	// SHURIKEN COUNT

	public void GetShurikenCountTotal()
	{
		// Returns nothing. It sums the per-stage counts for chapters 1..3 and stages 1..50 and
		// stores the sum under PLAYER_SHURIKEN_TOTAL, which TutorialMenu reads to unlock pages.
		int count = 0;
		for(int chptr = 1; chptr < CHAPTER_COUNT + 1; chptr++)
		{
			for(int stg = 1; stg < STAGE_COUNT + 1; stg++)
			{
				string shurCount_str = "CH" + chptr + "_STG" + stg + "_pShurCount";
				count += PlayerPrefs.GetInt(shurCount_str);
			}
		}
		
		PlayerPrefs.SetInt("PLAYER_SHURIKEN_TOTAL", count);
	}

	public int GetShurikenCountForStage(int chapter, int stage)
	{
		string shurCount_str = "CH" + chapter + "_STG" + stage + "_pShurCount";
		// Returns one stage's saved shuriken count, or 0 if the key was never set.
		return PlayerPrefs.GetInt(shurCount_str);
	}
}
