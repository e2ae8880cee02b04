/*
 * Holds one speed-mode stage's settings as inspector-editable fields; it has no behaviour of its
 * own, because Start and Update are empty.
 */
using UnityEngine;

public class SpeedModeLevelData : MonoBehaviour {
	// info
	public string Name;
	public int Chapter;
	public int Stage;
	MODE_TYPE Mode;
	// resources
	public Material background;
	// objective
	public ObjectiveType_Speed stageObjective;
	public int targetDemand;
	public float goldTime;
	public float silverTime;
	public float bronzeTime;
	// config
	public int spawnCount;
	public Transform[] targets;
	public Transform spawnMap;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
