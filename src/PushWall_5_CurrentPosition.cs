/*
 * Static int holding push wall five's current position, readable by any script.
 */
using UnityEngine;

public class PushWall_5_CurrentPosition : MonoBehaviour
{
	public static int PushWall5_CurrentPosition_Int;
}
