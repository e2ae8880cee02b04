/*
 * A component that only holds one reflex stage's inspector-set data: identity, background,
 * objective, medal times, spawn-delay range, target prefabs and spawn map.
 */
using UnityEngine;

public class ReflexModeLevelData : MonoBehaviour {
	public string Name;
	public int Chapter;
	public int Stage;
	public Material background;
	public ObjectiveType_Reflex stageObjective;
	public int targetDemand;
	public float goldTime;
	public float silverTime;
	public float bronzeTime;
	public float spawnDelayMin;
	public float spawnDelayMax;
	public Transform[] targets;
	public Transform spawnMap;
	MODE_TYPE Mode = MODE_TYPE.REFLEX;
	
	void Start() {
	}
	
	void Update () {
	}
}
