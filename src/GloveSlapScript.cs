/*
 * Reacts to what a glove hitbox touches, by tag. An Enemy with a BattleComponent starts its battle
 * with player initiative when the ORK variable ORKBattleStarted is false. An Insect is replaced by
 * blood, and a SurrealBiped bleeds, vibrates and is removed half a second later.
 */
using UnityEngine;
using ORKFramework.Behaviours;
using ORKFramework;
using ORKFramework.UI;

public class GloveSlapScript : MonoBehaviour
{
	public GameObject insectBloodPrefab;
	public GameObject bipedBloodPrefab;

	void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.CompareTag ("Enemy") && col.gameObject.GetComponent<BattleComponent>() && ORK.Game.Variables.Check ("ORKBattleStarted", false)){
			ORK.Game.Variables.Set("StartBattleWithPlayerInitiative", true);
			col.gameObject.GetComponent<BattleComponent>().StartEvent (ORK.Game.GetPlayer());
			Destroy(gameObject);
		}
		if(col.gameObject.CompareTag ("Insect")){
			Instantiate(insectBloodPrefab, col.gameObject.transform.position, Quaternion.identity);
			Destroy(col.gameObject);
			ORK.GlobalEvents.CallGlobalEvent(6, transform.root.gameObject);
		}
		if(col.gameObject.CompareTag ("SurrealBiped")){
			// Untagging makes trigger contacts in the half second before removal skip this branch.
			col.gameObject.tag = "Untagged";
			// The blood appears 2 units above the biped and 0.5 units toward negative z.
			Vector3 position = new Vector3(col.gameObject.transform.position.x, col.gameObject.transform.position.y+2f, col.gameObject.transform.position.z-0.5f);
			GameObject bloodObject = Instantiate(bipedBloodPrefab, position, Quaternion.identity);
			Destroy (bloodObject, 0.5f);
			if(col.gameObject.GetComponent<Non_RB_PositionOscillate>()) col.gameObject.GetComponent<Non_RB_PositionOscillate>().enabled = false;
			if(col.gameObject.GetComponent<VibratorX>()) col.gameObject.GetComponent<VibratorX>().enabled = true;
			ORK.GlobalEvents.CallGlobalEvent(7, transform.root.gameObject);
			Destroy(col.gameObject, 0.5f);
		}
	}


}
