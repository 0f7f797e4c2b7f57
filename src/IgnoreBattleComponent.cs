/*
 * While the ORK variable IgnoreBattle is true, flashes the MainSprite child between its own colour
 * and a blue tint every 0.08 s. After 33 counted ticks (about 2.6 s), or on disable, it restores
 * the colour and clears the flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ORKFramework;

public class IgnoreBattleComponent : MonoBehaviour
{
	private int timer;
	private int endTime = 33;
	private float repeatRate = 0.08f;
	private SpriteRenderer rend;
	private Color initialColor;
	private Color targetColor = new Color32(96,118,199,255);

	void OnEnable () {
		timer = 0;
		rend = transform.Find("MainSprite").GetComponent<SpriteRenderer>();
		initialColor = rend.color;
		InvokeRepeating("TimedOccurences", 0f, repeatRate);
	}

	void OnDisable () {
		CancelInvoke();
		rend.color = initialColor;
		ORK.Game.Variables.Set("IgnoreBattle", false);
	}

	void TimedOccurences () {
		if(ORK.Game.Variables.Check("IgnoreBattle", true)){
			timer++;
			if(timer%2==0){
				rend.color = initialColor;
			}
			else{
				rend.color = targetColor;
			}	
		}
		// Tick 33 is odd, so without this reset the tint would stay showing.
		if(timer == endTime){
			rend.color = initialColor;
			timer = 0;
			ORK.Game.Variables.Set("IgnoreBattle", false);
		}
	}

}
