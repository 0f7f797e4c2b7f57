/*
 * Debug key handler: pressing K swaps the ORK variable IgnoreBattle between true and false. A
 * second variable, IgnoreBattleDebugToggle, is written alongside it, so the next press reads it
 * and takes the other branch.
 */
using UnityEngine;
using ORKFramework;

public class IgnoreBattleToggleScript : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	if (Input.GetKeyDown("k")) {
		if (ORK.Game.Variables.Check("IgnoreBattleDebugToggle",false)) {
			ORK.Game.Variables.Set("IgnoreBattle",true);
			ORK.Game.Variables.Set("IgnoreBattleDebugToggle",true);
			Debug.Log("battle off");
		}
		else {
			ORK.Game.Variables.Set("IgnoreBattle",false);
			ORK.Game.Variables.Set("IgnoreBattleDebugToggle",false);
			Debug.Log("battle on");
		}
	}
	}
}
