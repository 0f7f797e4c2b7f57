/*
 * Sets playerAtPushWallPosition to true when a collider whose object name contains "DungeonWalker"
 * enters this trigger, and to false when it leaves.
 */
using UnityEngine;

public class PushWall_PositionChecker_Script : MonoBehaviour
{
	public bool playerAtPushWallPosition;
	public int positionNumber;

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name.Contains("DungeonWalker") == true)
		{
			playerAtPushWallPosition = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name.Contains("DungeonWalker") == true)
		{
			playerAtPushWallPosition = false;
		}
	}
}
