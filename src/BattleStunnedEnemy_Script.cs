/*
 * While the trigger overlaps an Enemy-tagged object whose EnemyStunScript has stunBool set, shows
 * the interaction indicator. Holding Return starts that enemy's ORK battle against the player,
 * flagged for player initiative. The indicator hides when the enemy leaves or while
 * Mover.isDodging is set.
 */
using UnityEngine;

public class BattleStunnedEnemy_Script : MonoBehaviour {

    public GameObject myInteractionIndicator;

    Mover myMover;

	void Start () {
        myMover = GetComponent<Mover>();
	}

    void OnTriggerStay(Collider col){
        if(col.gameObject.CompareTag("Enemy")){
            if(col.gameObject.GetComponent<EnemyStunScript>()){
                if(col.gameObject.GetComponent<EnemyStunScript>().stunBool == true){
                    myInteractionIndicator.SetActive(true);
                    if(Input.GetKey(KeyCode.Return)){
                        // Set before the battle starts, so anything that reads
                        // StartBattleWithPlayerInitiative during setup sees it.
                        ORKFramework.ORK.Game.Variables.Set("StartBattleWithPlayerInitiative", true);
                        col.gameObject.GetComponent<ORKFramework.Behaviours.BattleComponent>().StartEvent(ORKFramework.ORK.Game.GetPlayer());
                    }
                }
            }
        }
    }

    void Update(){
        if(Mover.isDodging){
            myInteractionIndicator.SetActive(false);
        }
    }

    void OnTriggerExit(Collider col){
        if(col.gameObject.CompareTag("Enemy")){
            myInteractionIndicator.SetActive(false);
        }
    }

}
