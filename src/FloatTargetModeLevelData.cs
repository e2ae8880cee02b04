/*
 * Per-stage settings component for a float-mode stage, giving its chapter and stage numbers,
 * background, objective and prefab references.
 */
using UnityEngine;

public class FloatTargetModeLevelData : MonoBehaviour 
{
	public string Name;
	public int Chapter;
	public int Stage;
	
	public Material background;

	public ObjectiveType_Float stageObjective;

	public Transform airTalisminPrefab;

	public Transform walls;

	
	private MODE_TYPE Mode = MODE_TYPE.FLOAT;

	
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
	
}
