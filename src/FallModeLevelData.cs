using UnityEngine;

/// <summary>
/// Stage data holder for Fall Mode, set on a prefab in the inspector; it only holds values and does
/// nothing at runtime.
/// </summary>
public class FallModeLevelData : MonoBehaviour {
	
	public string Name;
	public int Chapter; 
	public int Stage;
	public Material background;
	public ObjectiveType_Fall stageObjective;	// Fall Mode game type
	/// <summary>
	/// x holds minutes and y holds seconds, so a limit of 1:30 is entered as (1, 30).
	/// </summary>
	public Vector2 timeLimit; //  x - minutes; y - seconds
	public float goldTarget;
	public float silverTarget;
	public float bronzeTarget;
	public int spawnCount;
	public float spawnDelayMin;
	public float spawnDelayMax;
	public float gravity;
	public Transform[] targets;
	public Transform spawnMap;
	
	private MODE_TYPE Mode = MODE_TYPE.FALL;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
