/*
 * Builds the play scene from the choice stored on the object tagged GameSettings. Start first
 * copies that object's LevelAttributes.MODE into ModeToCreate. It then spawns the matching mode
 * prefab at this object's position. Last, it spawns the settings prefab for
 * LevelAttributes.CHAPTER and renames the copy so that later lookups by exact name can find it.
 */
using UnityEngine;

public class GameCreator : MonoBehaviour
{
	public MODE_TYPE ModeToCreate;
	public Transform SPEED_MODE_PREFAB;
	public Transform CHAIN_MODE_PREFAB;
	public Transform REFLEX_MODE_PREFAB;
	public Transform FALL_MODE_PREFAB;
	public Transform MATCH_MODE_PREFAB;
	public Transform MIXUP_MODE_PREFAB;
	public Transform COMBO_MODE_PREFAB;
	public Transform INDTARGET_MODE_PREFAB;
	public Transform FLOAT_MODE_PREFAB;
	public Transform CHAPTER1_SETTINGS;
	public Transform CHAPTER2_SETTINGS;
	public Transform CHAPTER3_SETTINGS;
	public Transform DOJOLIVE_SETTINGS;
	public Transform BONUS_SETTINGS;

	private void Start()
	{	
		// Must run before the switch because it overwrites any ModeToCreate value set in the
		// inspector.
		GetGameMode ();

		// A MODE_TYPE value with no case here spawns no mode prefab.
		switch (ModeToCreate)
		{
		case MODE_TYPE.SPEED:
			Instantiate(SPEED_MODE_PREFAB, transform.position, Quaternion.identity);
			break;
		case MODE_TYPE.CHAIN:
			Instantiate(CHAIN_MODE_PREFAB, transform.position, Quaternion.identity);
			break;
		case MODE_TYPE.REFLEX:
			Instantiate(REFLEX_MODE_PREFAB, transform.position, Quaternion.identity);
			break;
		case MODE_TYPE.FALL:
			Instantiate(FALL_MODE_PREFAB, transform.position, Quaternion.identity);
			break;
		case MODE_TYPE.MATCH:
			Instantiate(MATCH_MODE_PREFAB, transform.position, Quaternion.identity);
			break;
		case MODE_TYPE.MIXUP:
			Instantiate(MIXUP_MODE_PREFAB, transform.position, Quaternion.identity);
			break;
		case MODE_TYPE.COMBO:
			Instantiate(COMBO_MODE_PREFAB, transform.position, Quaternion.identity);
			break;

		case MODE_TYPE.IND_TARGET:
			Instantiate(INDTARGET_MODE_PREFAB, transform.position, Quaternion.identity);
			break;

		case MODE_TYPE.FLOAT:
			Instantiate(FLOAT_MODE_PREFAB, transform.position, Quaternion.identity);
			break;
		}

		// Chapter 0 maps to the dojo-live settings and -1 maps to bonus. Any other value outside 1
		// to 3 spawns no settings object.
		switch (GameObject.FindWithTag ("GameSettings").GetComponent<LevelAttributes> ().CHAPTER) 
		{
		case 0:
			Transform DOJO = (Transform)Instantiate(DOJOLIVE_SETTINGS, transform.position, Quaternion.identity);
			// Unity appends "(Clone)" to instantiated names. Resetting the name lets
			// LevelAttributes find this object with GameObject.Find("DOJOLIVE_SETTINGS") and the
			// matching CHAPTERn_SETTINGS and BONUS_SETTINGS calls.
			DOJO.name = "DOJOLIVE_SETTINGS";
			break;
		case 1:
			Transform C1 = (Transform)Instantiate(CHAPTER1_SETTINGS, transform.position, Quaternion.identity);
			C1.name = "CHAPTER1_SETTINGS";
			break;
		case 2:
			Transform C2 = (Transform)Instantiate(CHAPTER2_SETTINGS, transform.position, Quaternion.identity);
			C2.name = "CHAPTER2_SETTINGS";
			break;
		case 3:
			Transform C3 = (Transform)Instantiate(CHAPTER3_SETTINGS, transform.position, Quaternion.identity);
			C3.name = "CHAPTER3_SETTINGS";
			break;
		case -1:
			Transform BONUS = (Transform)Instantiate(BONUS_SETTINGS, transform.position, Quaternion.identity);
			BONUS.name = "BONUS_SETTINGS";
			break;
		}

	}


	/// <summary>
	/// Throws if no object carries the GameSettings tag or that object has no LevelAttributes.
	/// </summary>
	private void GetGameMode()
	{
		ModeToCreate = GameObject.FindWithTag ("GameSettings").GetComponent<LevelAttributes> ().MODE;
		
	}


	private void Update()
	{

	}
}
