using UnityEngine;

//! Match Mode Level information
public class MatchModeLevelData : MonoBehaviour {
	public string Name;
	public int Chapter;
	public int Stage;
	
	/// <summary>
	/// Private and only set here. It marks this data as MATCH mode.
	/// </summary>
	private MODE_TYPE Mode = MODE_TYPE.MATCH;
	
	//! Background
	public Material background;	//! For changing the gameBackground material
	
	//! Stage Objective
	public ObjectiveType_Match stageObjective;
	
	//! Matching Case --- 
	public int targetDemand_match;
	/// <summary>
	/// Times use the packed form MatchModeManager compares against, minutes × 100 + seconds, so
	/// 1:30 is 130.
	/// </summary>
	public float goldTime;
	public float silverTime;
	public float bronzeTime;
	public int spawnCount;
	public int numColors;
	
	//REALTIME SPAWN
    public Transform[] targets;
    public Transform spawnMap;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
