/*
 * Whenever an object named exactly "Interactor" enters this trigger, stores targetScene in the ORK
 * game variable "CrystalSceneChangeTarget".
 */
using UnityEngine;
using ORKFramework;

public class SetCrystalSceneChangeTarget : MonoBehaviour {

    public string targetScene;

    void OnTriggerEnter(Collider other)
    {
        if(other.name == "Interactor")
        {
            ORK.Game.Variables.Set("CrystalSceneChangeTarget", targetScene);

        }
    }
}
