/*
 * Shows a paged tutorial overlay whose reachable pages depend on the player's shuriken total saved
 * in PlayerPrefs. OnTutorialGUI draws the current page and next/previous buttons while
 * tutorialActive is set, and Update clears that flag when Escape is released. OnTutorialGUI is not
 * OnGUI, so it draws only when another component calls it during a GUI pass. Positions are given
 * for an 800x480 layout and scaled by FormatRect.
 */
using UnityEngine;

public class TutorialMenu : MonoBehaviour 
{
	public bool tutorialActive = false;
	public int tutorialIndex = 0;
	public Texture2D[] tutorialBG;
	public Rect tutorialBGRect;
	private Rect nextButtonRect;
	private Rect prevButtonRect;
	
	public GUISkin tutorialGUISkin;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			tutorialActive = false;
		}
	}

	public void OnTutorialGUI() 
	{
		if(tutorialActive)
		{
			Debug.Log("TRYING TO SHOW TUTORIAL");
			GUI.skin = tutorialGUISkin;
			GUI.DrawTexture(FormatRect(tutorialBGRect), tutorialBG[tutorialIndex]);
			
			//Diffucult should be 200 shrui count
			nextButtonRect = new Rect(tutorialBGRect.x + tutorialBGRect.width - 100f, tutorialBGRect.y + (tutorialBGRect.height * 0.68f), 60f, 60f);
			// Both buttons are placed relative to tutorialBGRect in 800x480 coordinates and scaled
			// only when drawn.
			if(GUI.Button(FormatRect(nextButtonRect), ">"))
			{
				
				// A total of 200 or more cycles through every page, so 6 pages give indices 0..5.
				if(PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL") >= 200)
				{
					tutorialIndex ++;
					if(tutorialIndex > tutorialBG.Length - 1)
					{
						tutorialIndex = 0;
					}
				}
				
				//hard
				else
				if(PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL") >= 100)
				{
					tutorialIndex ++;
					// From 100 to 199 the index is capped at Length-3, so 6 pages give 0..3. Below
					// 100 the cap is Length-4, giving 0..2.
					if(tutorialIndex > tutorialBG.Length - 3)
					{
						tutorialIndex = 0;
					}
				}
				//Normal
				else
				{
					tutorialIndex ++;
					if(tutorialIndex > tutorialBG.Length - 4)
					{
						tutorialIndex = 0;
					}
				}
			}
			
			//PREVIOUS BUTTON
			prevButtonRect = new Rect(tutorialBGRect.x + (tutorialBGRect.width * 0.1f), tutorialBGRect.y + (tutorialBGRect.height * 0.68f), 60f, 60f);
			if(GUI.Button(FormatRect(prevButtonRect), "<"))
			{
				
				if(PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL") >= 200)
				{
					// Going back from page 0 wraps to the last page allowed at the current tier.
					tutorialIndex --;
					if(tutorialIndex < 0)
					{
						tutorialIndex = tutorialBG.Length - 1;
					}
				}
				
				//hard
				else
					if(PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL") >= 100)
					{
						tutorialIndex --;
						if(tutorialIndex < 0)
						{
							tutorialIndex = tutorialBG.Length - 3;
						}
					}
					//normal
					else
					{
						tutorialIndex --;
						if(tutorialIndex < 0)
						{
							tutorialIndex = tutorialBG.Length - 4;
						}
					}
			}
		}
	}
	
	/// <summary>
	/// Same scaling as SplashScreenScript.FormatRect: the input is returned unchanged only on a
	/// screen of exactly 800x480.
	/// </summary>
	Rect FormatRect(Rect inputRect)
	{

		Rect testingRect = new Rect(0f, 0f, 800.0f, 480.0f);
		Rect screenRect = new Rect(0, 0, (float)Screen.width, (float)Screen.height);
		Rect returnRect = new Rect(0, 0, 0, 0);
		
		if(testingRect != screenRect)
		{
			if(inputRect.x != 0)
				returnRect.x = ((inputRect.x / testingRect.width) * screenRect.width);
			else
				returnRect.x = 0;
			
			if(inputRect.y != 0)
				returnRect.y = ((inputRect.y / testingRect.height) * screenRect.height);
			else
				returnRect.y = 0;
			
			returnRect.width = ((inputRect.width / testingRect.width) * screenRect.width);
			returnRect.height = ((inputRect.height / testingRect.height) * screenRect.height);
		}
		else
		{
			returnRect = inputRect;
		}
		return returnRect;
	}	
}
