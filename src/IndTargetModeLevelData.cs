using UnityEngine;

/// <summary>
/// Stage data for the I-STONE (ind-target) mode; Chapter and Stage are the keys LevelAttributes
/// matches on.
/// </summary>
public class IndTargetModeLevelData : MonoBehaviour 
{
	public int Chapter;
	public int Stage;

	public ObjectiveType_IndTarget stageObjective;
}
