using UnityEngine;

public class OpenFeintManager : MonoBehaviour {

	//open feint reference
	OpenFeintFacade openFeint;

	//app ID for Open Feint Server
	string appName = "NinjaDojo";
	string appID = "YOUR_OPENFEINT_APP_ID";
	string key = "YOUR_OPENFEINT_KEY";
	string secret = "YOUR_OPENFEINT_SECRET";

	//Leader board ID (globalHighScores = 873186)
	string leaderboardID = "873186";
	
	//per mode leader board IDs
	public string speedLBID = "876217";
	/// <summary>
	/// Public fields, so values set in the Inspector override these defaults.
	/// </summary>
	public string chainLBID = "876227";
	public string reflexLBID = "876237";
	public string fallLBID = "876247";
	public string matchLBID = "876257";
	public string mixupLBID = "876267";
	public string iStoneLBID = "920907";
	public string floatLBID = "961296";
	public string comboLBID = "961306";
	
	
	// Use this for initialization
	void Start () {
		//preserve open feint object between levels
		DontDestroyOnLoad(gameObject);
		
		//open feint, load and initialize open feint object
		if( openFeint == null )
		{
			openFeint = new OpenFeintFacade();
		}
		
		// Init runs only once per session; the null checks pass for any set string, so the
		// credential fields must be filled in before a build can connect.
		if( ( openFeint != null ) &&
			( openFeint.isInitialized() == false ) &&
			( appID != null ) &&
			( key != null ) &&
			( secret != null ) )
		{
			//Init( string appName, string key, string secret, string appID, int resolution )
			openFeint.Init( appName, key, secret, appID, 2 );
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/******************
	 *  Open feint functions
	 *******************/
	public void OpenOFDashboard()
	{
		// These calls assume Start has already run; before it, openFeint is null.
		openFeint.OpenDashboard();
	}
	
	public void LaunchOFDashboard()
	{
		openFeint.LaunchDashboard();
	}
	
	public void LaunchOFDashboardWithLdr( string leaderboardID )
	{
		openFeint.LaunchDashboardWithLeaderboardID( leaderboardID );
	}
	
	public void LaunchOFLeaderboards()
	{
		openFeint.LaunchLeaderboards();
	}
	
	/// <summary>
	/// Each mode submits to its own board; a mode with no case here, or a new MODE_TYPE value,
	/// submits nothing and raises no error.
	/// </summary>
	public void SubmitLeaderboardScoreDL( int score, MODE_TYPE mode )
	{
		switch( mode )
		{
			case MODE_TYPE.SPEED:
				openFeint.SubmitScore( speedLBID, score );
			break;
		
			case MODE_TYPE.CHAIN:
				openFeint.SubmitScore( chainLBID, score );
			break;
		
			case MODE_TYPE.REFLEX:
				openFeint.SubmitScore( reflexLBID, score );
			break;
		
			case MODE_TYPE.FALL:
				openFeint.SubmitScore( fallLBID, score );
			break;
		
			case MODE_TYPE.MATCH:
				openFeint.SubmitScore( matchLBID, score );
			break;
		
			case MODE_TYPE.MIXUP:
				openFeint.SubmitScore( mixupLBID, score );
			break;
		
			case MODE_TYPE.IND_TARGET:
				openFeint.SubmitScore( iStoneLBID, score );
			break;
			
			case MODE_TYPE.FLOAT:
				openFeint.SubmitScore( floatLBID , score );
			break;
			
			case MODE_TYPE.COMBO:
				openFeint.SubmitScore( comboLBID , score );
			break;
		}	
	}
	
	/// <summary>
	/// The score is cut to a whole number for ranking, while the display text keeps two decimals,
	/// so 12.345 ranks as 12 and shows "12.35".
	/// </summary>
	public void SubmitLeaderboardScore( float score )
	{
		openFeint.SubmitHighScore(	(long)score,
									score.ToString("f2"),
									leaderboardID,
									false );
	}

}
