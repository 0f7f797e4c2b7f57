/*
 * Blends a material between opaque black and a fully transparent black, driven by the static
 * beginFade flag. While the flag is false, lerpDuration rises by 0.03 per frame toward 1 and the
 * material clears; while true, it falls back to black. Awake also moves Cyclops_Controller to a
 * stored portal position when one is set.
 */
using UnityEngine;

public class Fading : MonoBehaviour
{
	Renderer rend;
	private Color TargetColor = new Color32(0, 0, 0, 0);
	private float lerpDuration;
	private float speed = 0.03f;
	public static bool beginFade;

	void Awake() {
		rend = GetComponent<Renderer>();
		rend.material.color = Color.black;
		beginFade = false;
		if (Scene_Portal_Trigger_Script.playerCoordinatesStatic != Vector3.zero) {
			GameObject.Find("Cyclops_Controller").transform.position = Scene_Portal_Trigger_Script.playerCoordinatesStatic;
		}
	}

	void Update() {
		if (beginFade && lerpDuration >= 0f) {
			lerpDuration -= speed;
			lerpDuration = Mathf.Clamp01(lerpDuration);
			// The blend is rounded to tenths, so the fade moves in visible steps: 0.27 shows as
			// 0.3.
			rend.material.color = Color.Lerp(Color.black, TargetColor, Mathf.Round(lerpDuration * 10f) / 10f);
		} 
		
		if (!beginFade && lerpDuration <= 1f) {
			lerpDuration += speed;
			lerpDuration = Mathf.Clamp01(lerpDuration);
			rend.material.color = Color.Lerp(Color.black, TargetColor, Mathf.Round(lerpDuration * 10f) / 10f);
		}
	}

}
