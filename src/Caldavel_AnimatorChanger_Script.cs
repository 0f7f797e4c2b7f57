/*
 * When this component is enabled, it sets the Animator's controller based on the ORK game boolean
 * "ORK_femCaldavelAnimatorBool" and then disables itself. Because it switches itself off, the
 * choice is made once per enable, and enabling the component again repeats the check.
 */
using UnityEngine;

public class Caldavel_AnimatorChanger_Script : MonoBehaviour {

    public RuntimeAnimatorController femCaldavel_AnimCon;
    public AnimatorOverrideController caldavel_AnimOverCon;
    public Animator myAnimator;
    public GameObject mySpriteGameObject;


    // Use this for initialization
    void OnEnable()
    {
        SetAnimator();
    }


    void SetAnimator()
    {

        if (ORKFramework.ORK.Game.Variables.GetBool("ORK_femCaldavelAnimatorBool"))
        {
            myAnimator.runtimeAnimatorController = femCaldavel_AnimCon;

        }
        else
        {
            myAnimator.runtimeAnimatorController = caldavel_AnimOverCon;

        }
        this.enabled = false;
    }
}
