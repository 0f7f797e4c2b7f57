/*
 * Each time this component is enabled, activates delayThisObject after delayTime seconds and
 * deactivates deactivateThisObject after deactivateDelayTime seconds; a null target is skipped,
 * and the two timers run independently.
 */
using UnityEngine;

public class ActivateOrDeactivateGameObjectAfterDelay : MonoBehaviour {

    public GameObject deactivateThisObject;

    public GameObject delayThisObject;

    public float delayTime;

    public float deactivateDelayTime;

    void OnEnable(){
        if(delayThisObject != null){
            Invoke("DelayedActivator", delayTime);
        }

        if(deactivateThisObject != null){
            Invoke("DelayedDeactivator", deactivateDelayTime);
        }
    }

    void DelayedActivator(){
        delayThisObject.SetActive(true);
    }
    
    void DelayedDeactivator(){
        deactivateThisObject.SetActive(false);
    }
}
