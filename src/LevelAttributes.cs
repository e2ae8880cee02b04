/*
 * Holds the selected chapter, stage and mode, and resolves the mode from per-stage data
 * components. SetGame stores the chapter and stage and then picks the lookup by chapter sign. A
 * positive chapter searches CHAPTERn_SETTINGS, 0 searches DOJOLIVE_SETTINGS and -1 searches
 * BONUS_SETTINGS. Each lookup gets a component type's instances from that object and returns the
 * mode of the first whose Chapter and Stage both match. LoadGame later repeats the match on the
 * object tagged ModeSettings and keeps the found component in a public field. DontDestroyOnLoad
 * lets all of this survive from menu into game scene.
 */
using UnityEngine;

public class LevelAttributes : MonoBehaviour 
{
	/// <summary>
	/// Positive values are normal chapters, 0 is dojo live and -1 is bonus, as SetGame branches on
	/// these.
	/// </summary>
	public int CHAPTER;
	public MODE_TYPE MODE;
	public int STAGE;
	//CHAPTER SETUPS:
	public SpeedModeLevelData SPD_Stage;
	/// <summary>
	/// Each public *_Stage field holds the component LoadGame last matched for that mode. The
	/// private arrays are scratch space, reassigned on every lookup.
	/// </summary>
	private SpeedModeLevelData[] SPEED_Stages;

	public ChainModeLevelData CHN_Stage;
	private ChainModeLevelData[] CHAIN_Stages;

	public ReflexModeLevelData RFX_Stage;
	private ReflexModeLevelData[] REFLEX_Stages;

	public FallModeLevelData FL_Stage;
	private FallModeLevelData[] FALL_Stages;

	public MatchModeLevelData MCH_Stage;
	private MatchModeLevelData[] MATCH_Stages;

	public MixupModeLevelData MIX_Stage;
	private MixupModeLevelData[] MIXUP_Stages;

	public ComboModeLevelData CMB_Stage;
	private ComboModeLevelData[] CMB_Stages;

	public IndTargetModeLevelData IND_Stage;
	private IndTargetModeLevelData[] IND_Stages;

	public FloatTargetModeLevelData FLT_Stage;
	private FloatTargetModeLevelData[] FLT_Stages;



	void Start()
	{
		// Persisting lets GameCreator and LoadGame in the game scene read what the menu chose.
		DontDestroyOnLoad (this.gameObject);
	}


	void Update()
	{
		// Outside the MainMenu scene this object's name is set to GAME_SETTINGS_X.
		if (Application.loadedLevelName != "MainMenu")
			if (name != "GAME_SETTIGS_X")
				name = "GAME_SETTINGS_X";


	}

	/// <summary>
	/// CHAPTER and STAGE are assigned first because the Get* methods read those fields. For
	/// example, SetGame(2, 3) searches CHAPTER2_SETTINGS for any component with Chapter 2 and Stage
	/// 3. A chpt below -1 sets the numbers but leaves MODE from the previous call.
	/// </summary>
	public void SetGame(int chpt, int stage)
	{
		CHAPTER = chpt;
		STAGE = stage;
		if (chpt > 0) {MODE = GetMode();}
		else if (chpt == 0){MODE = GetModeDL();}
		else if (chpt == -1){MODE = GetModeBONUS();}
		
	}

	/// <summary>
	/// The types are checked in a fixed order: speed, chain, reflex, fall, match, mixup, combo. If
	/// two types both match the same chapter and stage, the earlier one decides. IND_TARGET and
	/// FLOAT components are not searched here. A missing CHAPTERn_SETTINGS object makes
	/// GameObject.Find return null, and the GetComponents call then throws.
	/// </summary>
	public MODE_TYPE GetMode()
	{


		//SPEED: GET ALL SPEED COMPONENTS
		SPEED_Stages = GameObject.Find ("CHAPTER" + CHAPTER.ToString() + "_SETTINGS").GetComponents<SpeedModeLevelData> ();
		
		if (SPEED_Stages != null) 
		{		
			for (int i = 0; i < SPEED_Stages.Length; i++) 
			{		
				// Both fields must match, so a component with the right Stage but another Chapter
				// is skipped.
				if (SPEED_Stages [i].Chapter == CHAPTER && SPEED_Stages [i].Stage == STAGE) {return MODE_TYPE.SPEED; }
			}
		}

		
		//CHAIN: GET ALL CHAIN COMPONENTS
		CHAIN_Stages = GameObject.Find ("CHAPTER" + CHAPTER.ToString() + "_SETTINGS").GetComponents<ChainModeLevelData> ();
		
		if (CHAIN_Stages != null) 
		{		
			for (int i = 0; i < CHAIN_Stages.Length; i++) 
			{		
				if (CHAIN_Stages [i].Chapter == CHAPTER && CHAIN_Stages [i].Stage == STAGE) {return MODE_TYPE.CHAIN; }
			}
		}
		
		//REFLEX: GET ALL REFLEX COMPONENTS
		REFLEX_Stages = GameObject.Find ("CHAPTER" + CHAPTER.ToString() + "_SETTINGS").GetComponents<ReflexModeLevelData> ();
		
		if (REFLEX_Stages != null) 
		{		
			for (int i = 0; i < REFLEX_Stages.Length; i++) 
			{		
				if (REFLEX_Stages [i].Chapter == CHAPTER && REFLEX_Stages [i].Stage == STAGE) {return MODE_TYPE.REFLEX; }
			}
		}
		
		//FALL: GET ALL FALL COMPONENTS
		FALL_Stages = GameObject.Find ("CHAPTER" + CHAPTER.ToString() + "_SETTINGS").GetComponents<FallModeLevelData> ();
		
		if (FALL_Stages != null) 
		{		
			for (int i = 0; i < FALL_Stages.Length; i++) 
			{		
				if (FALL_Stages [i].Chapter == CHAPTER && FALL_Stages [i].Stage == STAGE) {return MODE_TYPE.FALL; }
			}
		}
		
		//MATCH: GET ALL MATCH COMPONENTS
		MATCH_Stages = GameObject.Find ("CHAPTER" + CHAPTER.ToString() + "_SETTINGS").GetComponents<MatchModeLevelData> ();
		
		if (MATCH_Stages != null) 
		{		
			for (int i = 0; i < MATCH_Stages.Length; i++) 
			{		
				if (MATCH_Stages [i].Chapter == CHAPTER && MATCH_Stages [i].Stage == STAGE) {return MODE_TYPE.MATCH; }
			}
		}
		
		//MIXUP: GET ALL MIXUP COMPONENTS
		MIXUP_Stages = GameObject.Find ("CHAPTER" + CHAPTER.ToString() + "_SETTINGS").GetComponents<MixupModeLevelData> ();
		
		if (MIXUP_Stages != null) 
		{		
			for (int i = 0; i < MIXUP_Stages.Length; i++) 
			{		
				if (MIXUP_Stages [i].Chapter == CHAPTER && MIXUP_Stages [i].Stage == STAGE) {return MODE_TYPE.MIXUP; }
			}
		}
		
		//COMBO: GET ALL COMBO COMPONENTS
		CMB_Stages = GameObject.Find ("CHAPTER" + CHAPTER.ToString() + "_SETTINGS").GetComponents<ComboModeLevelData> ();
		
		if (CMB_Stages != null) 
		{		
			for (int i = 0; i < CMB_Stages.Length; i++) 
			{		
				if (CMB_Stages [i].Chapter == CHAPTER && CMB_Stages [i].Stage == STAGE) {return MODE_TYPE.COMBO; }
			}
		}

		// The fallback is SPEED when nothing matches, so an empty settings object looks the same
		// as a real speed stage.
		return MODE_TYPE.SPEED;
	}


	/// <summary>
	/// This searches DOJOLIVE_SETTINGS, where Chapter is expected to be 0, as set by SetGame.
	/// Unlike GetMode, it also checks IND_TARGET, before combo, and FLOAT, last.
	/// </summary>
	public MODE_TYPE GetModeDL()
	{
		//SPEED: GET ALL SPEED COMPONENTS
		SPEED_Stages = GameObject.Find ("DOJOLIVE_SETTINGS").GetComponents<SpeedModeLevelData> ();
		
		if (SPEED_Stages != null) 
		{		
			for (int i = 0; i < SPEED_Stages.Length; i++) 
			{		
				if (SPEED_Stages [i].Chapter == CHAPTER && SPEED_Stages [i].Stage == STAGE) {return MODE_TYPE.SPEED; }
			}
		}
		
		
		//CHAIN: GET ALL CHAIN COMPONENTS
		CHAIN_Stages = GameObject.Find ("DOJOLIVE_SETTINGS").GetComponents<ChainModeLevelData> ();
		
		if (CHAIN_Stages != null) 
		{		
			for (int i = 0; i < CHAIN_Stages.Length; i++) 
			{		
				if (CHAIN_Stages [i].Chapter == CHAPTER && CHAIN_Stages [i].Stage == STAGE) {return MODE_TYPE.CHAIN; }
			}
		}
		
		//REFLEX: GET ALL REFLEX COMPONENTS
		REFLEX_Stages = GameObject.Find ("DOJOLIVE_SETTINGS").GetComponents<ReflexModeLevelData> ();
		
		if (REFLEX_Stages != null) 
		{		
			for (int i = 0; i < REFLEX_Stages.Length; i++) 
			{		
				if (REFLEX_Stages [i].Chapter == CHAPTER && REFLEX_Stages [i].Stage == STAGE) {return MODE_TYPE.REFLEX; }
			}
		}
		
		//FALL: GET ALL FALL COMPONENTS
		FALL_Stages = GameObject.Find ("DOJOLIVE_SETTINGS").GetComponents<FallModeLevelData> ();
		
		if (FALL_Stages != null) 
		{		
			for (int i = 0; i < FALL_Stages.Length; i++) 
			{		
				if (FALL_Stages [i].Chapter == CHAPTER && FALL_Stages [i].Stage == STAGE) {return MODE_TYPE.FALL; }
			}
		}
		
		//MATCH: GET ALL MATCH COMPONENTS
		MATCH_Stages = GameObject.Find ("DOJOLIVE_SETTINGS").GetComponents<MatchModeLevelData> ();
		
		if (MATCH_Stages != null) 
		{		
			for (int i = 0; i < MATCH_Stages.Length; i++) 
			{		
				if (MATCH_Stages [i].Chapter == CHAPTER && MATCH_Stages [i].Stage == STAGE) {return MODE_TYPE.MATCH; }
			}
		}
		
		//MIXUP: GET ALL MIXUP COMPONENTS
		MIXUP_Stages = GameObject.Find ("DOJOLIVE_SETTINGS").GetComponents<MixupModeLevelData> ();
		
		if (MIXUP_Stages != null) 
		{		
			for (int i = 0; i < MIXUP_Stages.Length; i++) 
			{		
				if (MIXUP_Stages [i].Chapter == CHAPTER && MIXUP_Stages [i].Stage == STAGE) {return MODE_TYPE.MIXUP; }
			}
		}

		// Because this runs before the combo search, an IND_TARGET component shadows a combo
		// component with the same chapter and stage.
		IND_Stages = GameObject.Find ("DOJOLIVE_SETTINGS").GetComponents<IndTargetModeLevelData> ();
		
		if (IND_Stages != null) 
		{		
			for (int i = 0; i < IND_Stages.Length; i++) 
			{		
				if (IND_Stages [i].Chapter == CHAPTER && IND_Stages [i].Stage == STAGE) {return MODE_TYPE.IND_TARGET; }
			}
		}
		//COMBO: GET ALL COMBO COMPONENTS
		CMB_Stages = GameObject.Find ("DOJOLIVE_SETTINGS").GetComponents<ComboModeLevelData> ();
		
		if (CMB_Stages != null) 
		{		
			for (int i = 0; i < CMB_Stages.Length; i++) 
			{		
				if (CMB_Stages [i].Chapter == CHAPTER && CMB_Stages [i].Stage == STAGE) {return MODE_TYPE.COMBO; }
			}
		}

		FLT_Stages = GameObject.Find ("DOJOLIVE_SETTINGS").GetComponents<FloatTargetModeLevelData> ();
		
		if (FLT_Stages != null) 
		{		
			for (int i = 0; i < FLT_Stages.Length; i++) 
			{		
				if (FLT_Stages [i].Chapter == CHAPTER && FLT_Stages [i].Stage == STAGE) {return MODE_TYPE.FLOAT; }
			}
		}

		return MODE_TYPE.SPEED;
	}


	/// <summary>
	/// Only stage 1, which checks IND_TARGET, and stage 2, which checks FLOAT, search
	/// BONUS_SETTINGS. Any other stage returns SPEED without touching the scene.
	/// </summary>
	public MODE_TYPE GetModeBONUS()
	{
		if (STAGE == 1) 
		{
				IND_Stages = GameObject.Find ("BONUS_SETTINGS").GetComponents<IndTargetModeLevelData> ();
				
				if (IND_Stages != null) 
				{		
						for (int i = 0; i < IND_Stages.Length; i++) 
						{		
								if (IND_Stages [i].Chapter == CHAPTER && IND_Stages [i].Stage == STAGE) {
										return MODE_TYPE.IND_TARGET;
								}
						}
				}
		} 
		else if (STAGE == 2) 
		{
						FLT_Stages = GameObject.Find ("BONUS_SETTINGS").GetComponents<FloatTargetModeLevelData> ();
						
						if (FLT_Stages != null) 
						{		
								for (int i = 0; i < FLT_Stages.Length; i++) 
								{		
										if (FLT_Stages [i].Chapter == CHAPTER && FLT_Stages [i].Stage == STAGE) {
												return MODE_TYPE.FLOAT;
										}
								}
						}
				}
		
		// This is also reached when the stage-1 or stage-2 search finds no matching component.
		return MODE_TYPE.SPEED;

	}

	/// <summary>
	/// This returns MODE as resolved by the last SetGame, not a fresh lookup.
	/// </summary>
	public void GetGame(out int chpt, out MODE_TYPE mode, out int stage)
	{

			chpt = CHAPTER;
			mode = MODE;
			stage = STAGE;
			
		
		
	}


	/// <summary>
	/// This searches the object found by the ModeSettings tag instead of by name, and only for the
	/// component type given by type. For example, after SetGame(1, 2), LoadGame(MODE_TYPE.CHAIN)
	/// stores the ChainModeLevelData with Chapter 1 and Stage 2 in CHN_Stage. If no object has the
	/// tag, the call throws.
	/// </summary>
	public bool LoadGame(MODE_TYPE type)
	{
		switch (type) 
		{
		case MODE_TYPE.SPEED:
			SPEED_Stages = GameObject.FindWithTag("ModeSettings").GetComponents<SpeedModeLevelData>();
			
			if (SPEED_Stages != null) 
			{		
				for (int i = 0; i < SPEED_Stages.Length; i++) 
				{		
					// On a match, the component is kept in the public field so the game scene can
					// read its settings.
					if (SPEED_Stages [i].Chapter == CHAPTER && SPEED_Stages [i].Stage == STAGE) { 
						SPD_Stage = SPEED_Stages [i];
						Debug.Log ("LOAD SUCCESFUL");
						return true; }
				}
			}
			break;

		case MODE_TYPE.CHAIN:
			//CHAIN: GET ALL CHAIN COMPONENTS
			CHAIN_Stages = GameObject.FindWithTag ("ModeSettings").GetComponents<ChainModeLevelData> ();
			
			if (CHAIN_Stages != null) 
			{		
				for (int i = 0; i < CHAIN_Stages.Length; i++) 
				{		
					if (CHAIN_Stages [i].Chapter == CHAPTER && CHAIN_Stages [i].Stage == STAGE) { CHN_Stage = CHAIN_Stages [i]; Debug.Log ("LOAD SUCCESFUL"); return true; }
				}
			}
			break;
		case MODE_TYPE.REFLEX:
			//REFLEX: GET ALL REFLEX COMPONENTS
			REFLEX_Stages = GameObject.FindWithTag ("ModeSettings").GetComponents<ReflexModeLevelData> ();
			
			if (REFLEX_Stages != null) 
			{		
				for (int i = 0; i < REFLEX_Stages.Length; i++) 
				{		
					if (REFLEX_Stages [i].Chapter == CHAPTER && REFLEX_Stages [i].Stage == STAGE) { RFX_Stage = REFLEX_Stages [i]; Debug.Log ("LOAD SUCCESFUL"); return true; }
				}
			}
			break;
		case MODE_TYPE.FALL:
			//FALL: GET ALL FALL COMPONENTS
			FALL_Stages = GameObject.FindWithTag ("ModeSettings").GetComponents<FallModeLevelData> ();
			
			if (FALL_Stages != null) 
			{		
				for (int i = 0; i < FALL_Stages.Length; i++) 
				{		
					if (FALL_Stages [i].Chapter == CHAPTER && FALL_Stages [i].Stage == STAGE) { FL_Stage = FALL_Stages [i]; Debug.Log ("LOAD SUCCESFUL"); return true; }
				}
			}
			break;
		case MODE_TYPE.MATCH:
			//MATCH: GET ALL MATCH COMPONENTS
			MATCH_Stages = GameObject.FindWithTag ("ModeSettings").GetComponents<MatchModeLevelData> ();
			
			if (MATCH_Stages != null) 
			{		
				for (int i = 0; i < MATCH_Stages.Length; i++) 
				{		
					if (MATCH_Stages [i].Chapter == CHAPTER && MATCH_Stages [i].Stage == STAGE) { MCH_Stage = MATCH_Stages [i]; Debug.Log ("LOAD SUCCESFUL"); return true; }
				}
			}
			break;
		case MODE_TYPE.MIXUP:
			//MIXUP: GET ALL MIXUP COMPONENTS
			MIXUP_Stages = GameObject.FindWithTag ("ModeSettings").GetComponents<MixupModeLevelData> ();
			
			if (MIXUP_Stages != null) 
			{		
				for (int i = 0; i < MIXUP_Stages.Length; i++) 
				{		
					if (MIXUP_Stages [i].Chapter == CHAPTER && MIXUP_Stages [i].Stage == STAGE) { MIX_Stage = MIXUP_Stages [i]; Debug.Log ("LOAD SUCCESFUL"); return true; }
				}
			}
			break;
		case MODE_TYPE.COMBO:
			//COMBO: GET ALL COMBO COMPONENTS
			CMB_Stages = GameObject.FindWithTag ("ModeSettings").GetComponents<ComboModeLevelData> ();
			
			if (CMB_Stages != null) 
			{		
				for (int i = 0; i < CMB_Stages.Length; i++) 
				{		
					if (CMB_Stages [i].Chapter == CHAPTER && CMB_Stages [i].Stage == STAGE) { CMB_Stage = CMB_Stages [i]; Debug.Log ("LOAD SUCCESFUL"); return true; }
				}
			}
			break;

		case MODE_TYPE.IND_TARGET:
			//IND
			IND_Stages = GameObject.FindWithTag ("ModeSettings").GetComponents<IndTargetModeLevelData> ();
			
			if (IND_Stages != null) 
			{		
				for (int i = 0; i < IND_Stages.Length; i++) 
				{		
					if (IND_Stages [i].Chapter == CHAPTER && IND_Stages [i].Stage == STAGE) { IND_Stage = IND_Stages [i]; Debug.Log ("LOAD SUCCESFUL"); return true; }
				}
			}
			break;

		case MODE_TYPE.FLOAT:


			//FLOAT
			FLT_Stages = GameObject.FindWithTag ("ModeSettings").GetComponents<FloatTargetModeLevelData> ();
			
			if (FLT_Stages != null) 
			{		
				for (int i = 0; i < FLT_Stages.Length; i++) 
				{		
					if (FLT_Stages [i].Chapter == CHAPTER && FLT_Stages [i].Stage == STAGE) { FLT_Stage = FLT_Stages [i]; Debug.Log ("LOAD SUCCESFUL"); return true; }
				}
			}
			break;
		}

		// False covers both no match and a type without a case. Fields set by earlier successful
		// calls are not cleared.
		return false;
	}

	/// <summary>
	/// This logs chapter, mode and stage as three separate messages.
	/// </summary>
	public void ShowGame()
	{
		Debug.Log (CHAPTER);
		Debug.Log (MODE);
		Debug.Log (STAGE);
	}

}
