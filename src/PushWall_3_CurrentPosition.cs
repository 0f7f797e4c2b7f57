/*
 * Static int holding push wall three's current position, readable by any script.
 */
using UnityEngine;

public class PushWall_3_CurrentPosition : MonoBehaviour
{
	public static int PushWall3_CurrentPosition_Int;
}
