/*
 * While Check_If_Grounded reports not grounded, the Mover is enabled and
 * ORK_LandingIndicatorDisabled_Bool is false, shows a marker on the ground below after a short
 * delay. Its sprite is chosen by fall distance; otherwise the marker is hidden and the delay
 * reset.
 */
using UnityEngine;
using ORKFramework;

public class landingIndicator_Script : MonoBehaviour
{

	public LayerMask myLayerMask;
	public GameObject landingIndicatorObject;
	private float delayTimeLimit = 0.5f;
	private float delayTimer;
	public Sprite[] indicatorSprites;
	public Mover myMover;

	void Start ()
	{
		// A Mover on this object replaces the one set in the Inspector; without one, the assigned
		// Mover is kept.
		if(gameObject.GetComponent<Mover>()) myMover = gameObject.GetComponent<Mover>();
	}
	
	void FixedUpdate ()
	{
		if(!Check_If_Grounded.isGrounded && myMover.enabled){
			if(!ORK.Game.Variables.GetBool("ORK_LandingIndicatorDisabled_Bool")){
				// Adding 0.1 per physics step passes the 0.5 limit on the sixth airborne step.
				delayTimer += 0.1f;
				if(delayTimer > delayTimeLimit){
					landingIndicatorObject.GetComponent<SpriteRenderer>().enabled = true;
					RaycastHit hit;

					// The ray reaches up to 15 units down from 0.5 above, and the marker sits 0.5
					// above the hit and 0.35 toward negative z.
					if(Physics.Raycast(transform.position+new Vector3(0f, 0.5f, 0f), transform.TransformDirection(Vector3.down), out hit, 15f, myLayerMask)){
						landingIndicatorObject.transform.position = hit.point + new Vector3(0f, 0.5f, -0.35f);

						// The index is round(distance × 1.5). With 8 sprites, distance 2 picks
						// index 3, while distance 5 gives 7.5, not below 7, so the last sprite.
						if(hit.distance*1.5f < indicatorSprites.Length-1) landingIndicatorObject.GetComponent<SpriteRenderer>().sprite = indicatorSprites[Mathf.RoundToInt(hit.distance*1.5f)];
						else landingIndicatorObject.GetComponent<SpriteRenderer>().sprite = indicatorSprites[indicatorSprites.Length-1];
					}
					else{
						landingIndicatorObject.GetComponent<SpriteRenderer>().enabled = false;
					}
				}
			}
		}
		else{
			landingIndicatorObject.GetComponent<SpriteRenderer>().enabled = false;
			delayTimer = 0f;
		}
	}


}
