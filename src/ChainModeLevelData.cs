using UnityEngine;

/// <summary>
/// Stage data holder for Chain Mode; ChainModeManager.SetupLevel copies these values into itself
/// when the level loads.
/// </summary>
public class ChainModeLevelData : MonoBehaviour {
	
	public string Name;
	public int Chapter; 
	public int Stage;
	public Material background;
	public ObjectiveType_Chain stageObjective;	// Chain Mode game type
	/// <summary>
	/// x holds minutes and y holds seconds; SetupLevel feeds them to the countdown timer
	/// separately.
	/// </summary>
	public Vector2 timeLimit; //  x - minutes; y - seconds
	public float goldTarget;
	public float silverTarget;
	public float bronzeTarget;
	public int spawnCount;
	public Transform[] targets;
	public Transform spawnMap;
	
	private MODE_TYPE Mode = MODE_TYPE.CHAIN;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
