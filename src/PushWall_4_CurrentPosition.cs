/*
 * Static int holding push wall four's current position, readable by any script.
 */
using UnityEngine;

public class PushWall_4_CurrentPosition : MonoBehaviour
{
	public static int PushWall4_CurrentPosition_Int;
}
