/*
 * Whenever an object named "Interactor" enters this trigger, writes theLearnedAbility to the ORK
 * variable "LearnedAbility".
 */
using UnityEngine;
using ORKFramework;

public class SetLearnedAbility : MonoBehaviour {

     /// <summary>
     /// TextArea only makes the inspector field 3 to 10 lines tall.
     /// </summary>
     [TextArea(3, 10)]
    public string theLearnedAbility;

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Interactor")
        {
            ORK.Game.Variables.Set("LearnedAbility", theLearnedAbility);

        }
    }
}
