/*
 * Starts this object's ORK EventInteraction one second after the first physics step that finds ORK
 * reporting a battle end; the flag limits this to one start per component instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ORKFramework;
using ORKFramework.Behaviours;

public class ActivateOrkEventAfterBattle : MonoBehaviour {

    bool activatedAfterBattle;

    void ActivateEvent(){
        GetComponent<EventInteraction>().StartEvent(gameObject);
    }

    void FixedUpdate(){
        if(!activatedAfterBattle && ORK.Battle.BattleEnd == true){
            activatedAfterBattle = true;
            Debug.Log("activated the event after battle");
            Invoke("ActivateEvent", 1f);
        }
    }
}
