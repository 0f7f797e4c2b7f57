/*
 * A scene portal's record of where the player is to stand in the next scene; Fading places the
 * player there when that scene starts, unless it is zero.
 */
using UnityEngine;

public class Scene_Portal_Trigger_Script : MonoBehaviour
{
	public static Vector3 playerCoordinatesStatic;
}
