/*
 * Draws the named icon at this object's position in the Scene view.
 */
using UnityEngine;

public class GizmoScript : MonoBehaviour 
{
	public string gizmoIcon;

	void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, gizmoIcon);
	}
}
