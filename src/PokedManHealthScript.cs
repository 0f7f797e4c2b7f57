/*
 * On each PokedMan: counts the PokedMen in play, so that summoners stop at their cap.
 */
using UnityEngine;

public class PokedManHealthScript : MonoBehaviour
{
	public static int PokedManQuantity;

	void OnEnable ()
	{
		PokedManQuantity++;
	}

	void OnDisable ()
	{
		PokedManQuantity--;
	}
}
