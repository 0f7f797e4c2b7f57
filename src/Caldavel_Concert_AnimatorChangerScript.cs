/*
 * When this component is enabled, it sets the Animator's controller based on the ORK boolean
 * "ORK_femCaldavelAnimatorBool" and then disables itself. The roles are the reverse of the other
 * changer: here the override controller is used when the flag is true, and the plain controller
 * when it is false.
 */
using UnityEngine;

public class Caldavel_Concert_AnimatorChangerScript : MonoBehaviour {

    public RuntimeAnimatorController caldavel_AnimCon;
    public AnimatorOverrideController femCaldavel_AnimOverCon;
    public Animator myAnimator;
    public GameObject mySpriteGameObject;


    // Use this for initialization
    void OnEnable()
    {
        SetAnimator();
    }


    void SetAnimator ()
    {

        if (ORKFramework.ORK.Game.Variables.GetBool("ORK_femCaldavelAnimatorBool"))
        {
            myAnimator.runtimeAnimatorController = femCaldavel_AnimOverCon;

        }
        else
        {
            myAnimator.runtimeAnimatorController = caldavel_AnimCon;

        }
        this.enabled = false;
    }
}
