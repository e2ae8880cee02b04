using UnityEngine;

public class FPSCounter : MonoBehaviour 
{
	private float timer;
	private float frameRate;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		timer += 1f * Time.deltaTime;
		
		// Shows the rate of a single frame every 1.5 s, not an average, e.g. deltaTime 0.02 gives
		// 50.00.
		if(timer >= 1.5f)
		{
			frameRate = 1f / Time.deltaTime;
			timer = 0f;
		}
	}
	
	void OnGUI()
	{
		GUI.color = Color.black; 
		GUI.Label(new Rect(500f, 50f, 150f, 50f), frameRate.ToString("f2"));
	}
}
