using UnityEngine;

//! MixUP Mode Level information
public class MixupModeLevelData : MonoBehaviour {
	//! Stage Title
	public string	Name;
	
	//! Chapter
	public int		Chapter;
	
	//! Stage
	public int 		Stage;
	
	/// <summary>
	/// Private and only set here. It marks this data as MIXUP mode.
	/// </summary>
	private MODE_TYPE Mode = MODE_TYPE.MIXUP;
	
	//! Background
	public Material background;	//! For changing the gameBackground material
	
	//! Game Objective
	public ObjectiveType_Mixup	stageObjective;
	
	public int startNumMixSwaps;
	public int swapCountIncrement;
	public float swapSpeed;

	public int spawnCount;
	
	public int missesAllowed;
	
	/// <summary>
	/// Star thresholds for gold, silver and bronze, stored as floats like the FALL targets.
	/// </summary>
	public float goldCorrect;
	public float silverCorrect;
	public float bronzeCorrect;
	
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
