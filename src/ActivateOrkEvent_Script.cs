/*
 * Starts this object's ORK EventInteraction a quarter second after every enable, and once more one
 * second after the first battle end it sees.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ORKFramework;
using ORKFramework.Behaviours;

public class ActivateOrkEvent_Script : MonoBehaviour {

    /// <summary>
    /// Latches on the first battle end this instance sees, so later physics steps that still read
    /// BattleEnd as true queue no further starts.
    /// </summary>
    bool activatedAfterBattle;

    void ActivateEvent(){
        GetComponent<EventInteraction>().StartEvent(gameObject);
    }

    void OnEnable(){
        Debug.Log("activated the event");
        Invoke("ActivateEvent", 0.25f);
    }

    void FixedUpdate(){
        if(!activatedAfterBattle && ORK.Battle.BattleEnd == true){
            activatedAfterBattle = true;
            Debug.Log("activated the event after battle");
            Invoke("ActivateEvent", 1f);
        }
    }
}
