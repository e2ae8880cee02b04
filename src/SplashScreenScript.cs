/*
 * Plays a timed splash sequence, then loads the MainMenu scene. Update counts splashTime down from
 * 10 seconds. Above 5.6 it fades the attached GUITexture in; from 5.6 it sets that texture's alpha
 * to 0 and steps through splashImgs, which OnGUI draws. At 1 second OnGUI switches to a loading
 * image, and at 0 the menu loads. All GUI rectangles are laid out for 800x480 and scaled to the
 * screen by FormatRect.
 */
using UnityEngine;

public class SplashScreenScript : MonoBehaviour 
{
	public GUISkin splashGUISkin;
	private Rect splashScreenRect;
	public Texture2D[] splashImgs;
	public Color splashTextureColor;
	private Rect splashScreenTextRect;
	public Texture2D splashTextImg;
	private int splashImgIndex = 0;
	private float frameDel;
	public float frameDelaySet = 0.06f;
	private float splashTime = 10.0f;
	
	public Texture2D loadingImg;
	public Rect loadingRect;
	
	private bool isLoading = false;
	
	// Use this for initialization
	void Start () 
	{
		// Resets the stage scroll position key that MemoryManager seeds, so it starts at 0 on
		// every launch.
		PlayerPrefs.SetFloat("StgSVPos", 0f);
		splashScreenRect = new Rect(0f, 0f, 800, 480f);
		frameDel = frameDelaySet;
		guiTexture.pixelInset = FormatRect(guiTexture.pixelInset);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(splashTime <= 0f)
		{
			Application.LoadLevel("MainMenu");
		}
		else
		{
			splashTime -= 1f * Time.deltaTime;
			if(splashTime <= 5.6f)
			{
				frameDel -= 1f * Time.deltaTime;
				// The index stops at the last frame, which stays on screen until loading starts.
				if(frameDel <= 0f && splashImgIndex < splashImgs.Length)
				{
					frameDel = frameDelaySet;
					splashImgIndex ++;
					if(splashImgIndex >= splashImgs.Length)
					{
						splashImgIndex = splashImgs.Length - 1;
					}
				}
					
				splashTextureColor.a = 0f;
			}
			else
			if(splashTime > 5.6f)
			{
				// Alpha rises by 0.2 per second, about 0.88 over the 4.4 seconds before the 5.6
				// mark.
				splashTextureColor.a += 0.2f * Time.deltaTime;
			}
			
			if(splashTime <= 1f)
			{
				isLoading = true;
			}
		}
	}
	
	void OnGUI()
	{
		GUI.skin = splashGUISkin;
		guiTexture.color = splashTextureColor;
		
		if(isLoading)
		{
			GUI.DrawTexture(FormatRect(loadingRect), loadingImg);
			GUI.Label(FormatRect(loadingRect), "Loading...");
		}
		else
		if(splashTime < 5.6f)
		{
			GUI.DrawTexture(FormatRect(splashScreenRect), splashImgs[splashImgIndex]);
		}
	}
	
	Rect FormatRect(Rect inputRect)
	{

		Rect testingRect = new Rect(0f, 0f, 800.0f, 480.0f);
		Rect screenRect = new Rect(0, 0, (float)Screen.width, (float)Screen.height);
		Rect returnRect = new Rect(0, 0, 0, 0);
		
		// Scaling is skipped only on a screen of exactly 800x480. On 1600x960, for example, an x
		// of 500 becomes 1000 and a width of 150 becomes 300.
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
