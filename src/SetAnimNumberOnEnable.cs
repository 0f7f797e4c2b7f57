/*
 * On enable, this restarts the Animator in "New State" at time 0 and sets its "AnimNumber" float.
 * It then destroys only this component, so the setup runs once.
 */
using UnityEngine;

public class SetAnimNumberOnEnable : MonoBehaviour {


    Animator anim;
    public float desiredFloat;


    void OnEnable ()
    {
        anim = GetComponent<Animator>();

        anim.Play("New State", -1, 0);
        anim.SetFloat("AnimNumber", desiredFloat);

        

        Destroy(this);

    }

}
