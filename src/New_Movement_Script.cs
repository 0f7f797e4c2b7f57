/*
 * Holds an Animator reference and a facing routine that maps the object's yaw to an AnimNumber
 * animator parameter in eight 45-degree sectors. Start caches the Animator on this same object,
 * Update does nothing, and ChangeFacing is the only code here that reads it. A sector's value is
 * written only after the current state on layer 0 has played past its first loop and no transition
 * is running.
 */
using UnityEngine;
using UnityEngine.AI;

public class New_Movement_Script : MonoBehaviour

{
    [Header("This is actually the old sprite facing script,")]
    [Header("Kept to prevent missing script errors.")]
    public string dummyVariable;

    Animator anim;

	// Use this for initialization
	void Start () 
	{
        // Unlike the other scripts, this reads the Animator from this object, not from its
        // children.
        anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

    private void ChangeFacing()
    {

        // Sectors are centred on multiples of 45 degrees; for example, yaw 100 falls in 67.5 to
        // 112.5 and sets 6, and yaw 200 sets 2.
        if (transform.eulerAngles.y >= 22.5 && transform.eulerAngles.y < 67.5)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !anim.IsInTransition(0))
            {
                anim.SetFloat("AnimNumber", 9f);
            }
        }

        if (transform.eulerAngles.y >= 67.5 && transform.eulerAngles.y < 112.5)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !anim.IsInTransition(0))
            {
                anim.SetFloat("AnimNumber", 6f);
            }
        }

        if (transform.eulerAngles.y >= 112.5 && transform.eulerAngles.y < 157.5)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !anim.IsInTransition(0))
            {
                anim.SetFloat("AnimNumber", 3f);
            }
        }

        if (transform.eulerAngles.y >= 157.5 && transform.eulerAngles.y < 202.5)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !anim.IsInTransition(0))
            {
                anim.SetFloat("AnimNumber", 2f);
            }
        }

        if (transform.eulerAngles.y >= 202.5 && transform.eulerAngles.y < 247.5)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !anim.IsInTransition(0))
            {
                anim.SetFloat("AnimNumber", 1f);
            }
        }

        if (transform.eulerAngles.y >= 247.5 && transform.eulerAngles.y < 292.5)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !anim.IsInTransition(0))
            {
                anim.SetFloat("AnimNumber", 4f);
            }
        }

        if (transform.eulerAngles.y >= 292.5 && transform.eulerAngles.y < 337.5)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !anim.IsInTransition(0))
            {
                anim.SetFloat("AnimNumber", 7f);
            }
        }

        // The sector around 0 wraps, so it is split into 337.5–360 and 0–22.5, both setting 8.
        if (transform.eulerAngles.y >= 337.5 && transform.eulerAngles.y <= 360 && anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !anim.IsInTransition(0)
            || transform.eulerAngles.y >= 0f && transform.eulerAngles.y < 22.5 && anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !anim.IsInTransition(0))
        {
            anim.SetFloat("AnimNumber", 8f);
        }


    }
}
