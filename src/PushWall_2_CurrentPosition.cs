/*
 * Static int holding push wall two's current position, readable by any script.
 */
using UnityEngine;

public class PushWall_2_CurrentPosition : MonoBehaviour
{
	public static int PushWall2_CurrentPosition_Int;
}
