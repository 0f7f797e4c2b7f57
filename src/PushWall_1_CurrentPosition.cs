/*
 * Static int holding push wall one's current position, readable by any script.
 */
using UnityEngine;

public class PushWall_1_CurrentPosition : MonoBehaviour
{
	public static int PushWall1_CurrentPosition_Int;
}
