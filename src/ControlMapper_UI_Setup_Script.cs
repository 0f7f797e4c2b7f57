using UnityEngine;
using UnityEngine.UI;

using Rewired;
using Rewired.UI.ControlMapper;

/// <summary>
/// Sets up the ControlMapper UI at runtime.
/// </summary>
public class ControlMapper_UI_Setup_Script : MonoBehaviour {
	void Start() {
		//disable the existing base input
		GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.BaseInput>().enabled = false;
		//add a rewired standalone input module
		GameObject.Find("EventSystem").AddComponent<Rewired.Integration.UnityUI.RewiredStandaloneInputModule>();
		//enable the control mapper (that's attached to this gameobject)
		GetComponent<ControlMapper>().enabled = true;
	}
}
