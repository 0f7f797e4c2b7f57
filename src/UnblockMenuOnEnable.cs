/*
 * Sets the ORK game variable "MenuBlocked" to false whenever this object is enabled.
 */
using ORKFramework;
using UnityEngine;

public class UnblockMenuOnEnable : MonoBehaviour 

{

	void OnEnable ()
	{
	ORK.Game.Variables.Set ("MenuBlocked", false);
	}

}
