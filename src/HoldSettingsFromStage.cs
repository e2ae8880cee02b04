/*
 * Carries a chapter and stage number across a scene load and hands them back once the MainMenu
 * scene is active. DontDestroyOnLoad keeps the object alive. Update then waits for MainMenu,
 * writes the values into LevelAttributes and sets the menu state on the main camera's
 * NinjaDojoMenu. After that, it destroys itself.
 */
using UnityEngine;

public class HoldSettingsFromStage : MonoBehaviour {

	public int chapter;

	public  MODE_TYPE mode;

	public int stage;



	void Start()
	{
		DontDestroyOnLoad (this.gameObject);
	}


	void Update()
	{
		if (Application.loadedLevelName == "MainMenu") 
		{
						// SetGame also resolves the mode, so the settings objects it looks up must
						// already exist in MainMenu.
						GameObject.FindWithTag ("GameSettings").GetComponent<LevelAttributes> ().SetGame (chapter, stage);

			// Chapters 1 to 3 return to the stage menu. Any other chapter except 0 skips the menu
			// change but is still destroyed below.
			if(chapter == 1)
			{
				GameObject.FindWithTag ("GameSettings").GetComponent<LevelAttributes> ().SetGame (1, stage);

				GameObject.FindWithTag("MainCamera").GetComponent<NinjaDojoMenu>().ninjaMenuState = DojoMenuState.STAGE;
			}
			else if(chapter == 2)
			{
				GameObject.FindWithTag ("GameSettings").GetComponent<LevelAttributes> ().SetGame (2, stage);

				GameObject.FindWithTag("MainCamera").GetComponent<NinjaDojoMenu>().ninjaMenuState = DojoMenuState.STAGE;
			}
			else if(chapter == 3)
			{
				GameObject.FindWithTag ("GameSettings").GetComponent<LevelAttributes> ().SetGame (3, stage);

				GameObject.FindWithTag("MainCamera").GetComponent<NinjaDojoMenu>().ninjaMenuState = DojoMenuState.STAGE;
			}
			else if(chapter == 0)
			{
				GameObject.FindWithTag ("GameSettings").GetComponent<LevelAttributes> ().SetGame (0, stage);
				
				GameObject.FindWithTag("MainCamera").GetComponent<NinjaDojoMenu>().ninjaMenuState = DojoMenuState.DOJOLIVE;
				// For chapter 0, SetDLBtn runs after the state is set to DOJOLIVE.
				GameObject.FindWithTag("MainCamera").GetComponent<NinjaDojoMenu>().SetDLBtn();
			}

			// Destroying the object here ends the per-frame check, so the handoff happens only on
			// the first MainMenu frame.
			Destroy(this.transform.gameObject);

				
		}


		}




}
