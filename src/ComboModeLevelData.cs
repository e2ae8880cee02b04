using UnityEngine;

/// <summary>
/// Stage data holder for Combo Mode: the number of targets to hit and the time limits for each
/// medal, in the same units as playerTime.
/// </summary>
public class ComboModeLevelData : MonoBehaviour {
	
	public string Name;
	public int Chapter; 
	public int Stage;
	public Material background;
	public ObjectiveType_Combo stageObjective;	// Combo Mode game type
	/// <summary>
	/// This is copied to TargetManager.goalTargets, and GoalCompleted ends the stage against it.
	/// </summary>
	public int targetDemand;
	public float goldTime;
	public float silverTime;
	public float bronzeTime;
	public int spawnCount;
	public Transform[] targets;
	public Transform spawnMap;
	
	private MODE_TYPE Mode = MODE_TYPE.COMBO;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
