/*
 * Chooses an animator state from the object's yaw and plays it on a timer. Start finds the
 * Animator and schedules ChangeFacing to repeat. Each call sorts the y euler angle into one of
 * eight 45° bands and plays the state name stored for that band. mode picks which name set is used
 * and whether the current state must finish first. OnDisable stops the timer.
 */
using UnityEngine;

public class SpriteFacing8Direction_Script : MonoBehaviour 
{

    /// <summary>
    /// Found in Start on this object or a child. Every Play call in ChangeFacing targets its layer
    /// 0.
    /// </summary>
    Animator anim;
    /// <summary>
    /// State names for mode 0, one per compass band. Play looks them up by name, so each must match
    /// a state in the controller.
    /// </summary>
    public string n_Clip;
    public string nE_Clip;
    public string e_Clip;
    public string sE_Clip;
    public string s_Clip;
    public string sW_Clip;
    public string w_Clip;
    public string nW_Clip;
    /// <summary>
    /// Second set of state names, shared by mode 1 and mode 2.
    /// </summary>
    public string n_Clip2;
    public string nE_Clip2;
    public string e_Clip2;
    public string sE_Clip2;
    public string s_Clip2;
    public string sW_Clip2;
    public string w_Clip2;
    public string nW_Clip2;
    /// <summary>
    /// 0 and 1 pick a name set and wait for the current state to finish. 2 uses the second set and
    /// plays without waiting. Any other value makes ChangeFacing do nothing.
    /// </summary>
    public int mode = 0;
    /// <summary>
    /// Seconds between ChangeFacing calls. It is read once when Start schedules the call, so
    /// changing it later does not alter the running schedule.
    /// </summary>
    public float repeatRate = 0.1f;
    
    // Use this for initialization
    void Start () 
    {
        anim = GetComponentInChildren<Animator>();
        // A random first delay between 0 and 1 s staggers many copies, so they don't all switch on
        // the same tick.
        float randomRate = Random.Range(0.0f, 1.0f);
        InvokeRepeating("ChangeFacing",randomRate,repeatRate);
    }
    
    void OnDisable()
    {
        // Stops the repeating ChangeFacing. CancelInvoke with no arguments removes every pending
        // Invoke on this component.
        CancelInvoke();
    }

    /// <summary>
    /// Each call reads the current yaw and tests it against eight bands, each with an inclusive
    /// lower and an exclusive upper bound. The bands don't overlap, so at most one Play runs per
    /// call. For example, y = 100 lies in [67.5, 112.5) and picks the east clip.
    /// </summary>
    void ChangeFacing()
    {
        if(mode == 0)
        {
            if(transform.eulerAngles.y >= 22.5f)
            {
                if(transform.eulerAngles.y < 67.5f)
                {

                    // normalizedTime above 1 means the current state has run past its end at least
                    // once. Together with no active transition, this lets a clip finish before the
                    // facing can change.
                    if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0))    
                    {

                        // Plays on layer 0 at normalized time 0, so the chosen state restarts from
                        // its first frame.
                        anim.Play(nE_Clip,0,0f);

                    }
                }
            }

            if(transform.eulerAngles.y >= 67.5f)
            {
                if(transform.eulerAngles.y < 112.5f)
                {
                    if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0))    
                    {

                        anim.Play(e_Clip,0,0f);

                    }
                }
            }

            if(transform.eulerAngles.y >= 112.5f)
            {
                if(transform.eulerAngles.y < 157.5f)
                {
                    if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0))    
                    {

                        anim.Play(sE_Clip,0,0f);

                    }
                }
            }
            if(transform.eulerAngles.y >= 157.5f)
            {
                if(transform.eulerAngles.y < 202.5f)
                {
                    if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0))    
                    {

                        anim.Play(s_Clip,0,0f);

                    }
                }
            }
            if(transform.eulerAngles.y >= 202.5f)
            {
                if(transform.eulerAngles.y < 247.5f)
                {
                    if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0))    
                    {

                        anim.Play(sW_Clip,0,0f);

                    }
                }
            }
            if(transform.eulerAngles.y >= 247.5f)
            {
                if(transform.eulerAngles.y < 292.5f)
                {
                    if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0))    
                    {

                        anim.Play(w_Clip,0,0f);

                    }
                }
            }
            if(transform.eulerAngles.y >= 292.5f)
            {
                if(transform.eulerAngles.y < 337.5f)
                {
                    if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0))    
                    {

                        anim.Play(nW_Clip,0,0f);

                    }
                }
            }
            // && binds tighter than ||, so this reads as (337.5–360 and ready) or (0–22.5 and
            // ready). North is split in two because eulerAngles wraps at 360, so both y = 350 and
            // y = 10 pick n_Clip.
            if(transform.eulerAngles.y >= 337.5f && transform.eulerAngles.y <= 360f && anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0)  || transform.eulerAngles.y >= 0f && transform.eulerAngles.y < 22.5f  && anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0))
            {
                    anim.Play(n_Clip,0,0f);

            }
        } 
        else if(mode == 1)
        {
            // Same bands and the same finished-state check as mode 0, but playing the *_Clip2
            // names.
            if(transform.eulerAngles.y >= 22.5f)
            {
                if(transform.eulerAngles.y < 67.5f)
                {

                    if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0))    
                    {

                        anim.Play(nE_Clip2,0,0f);

                    }
                }
            }

            if(transform.eulerAngles.y >= 67.5f)
            {
                if(transform.eulerAngles.y < 112.5f)
                {
                    if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0))    
                    {

                        anim.Play(e_Clip2,0,0f);

                    }
                }
            }

            if(transform.eulerAngles.y >= 112.5f)
            {
                if(transform.eulerAngles.y < 157.5f)
                {
                    if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0))    
                    {

                        anim.Play(sE_Clip2,0,0f);

                    }
                }
            }
            if(transform.eulerAngles.y >= 157.5f)
            {
                if(transform.eulerAngles.y < 202.5f)
                {
                    if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0))    
                    {

                        anim.Play(s_Clip2,0,0f);

                    }
                }
            }
            if(transform.eulerAngles.y >= 202.5f)
            {
                if(transform.eulerAngles.y < 247.5f)
                {
                    if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0))    
                    {

                        anim.Play(sW_Clip2,0,0f);

                    }
                }
            }
            if(transform.eulerAngles.y >= 247.5f)
            {
                if(transform.eulerAngles.y < 292.5f)
                {
                    if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0))    
                    {

                        anim.Play(w_Clip2,0,0f);

                    }
                }
            }
            if(transform.eulerAngles.y >= 292.5f)
            {
                if(transform.eulerAngles.y < 337.5f)
                {
                    if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0))    
                    {

                        anim.Play(nW_Clip2,0,0f);

                    }
                }
            }
            if(transform.eulerAngles.y >= 337.5f && transform.eulerAngles.y <= 360.0f && anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0)  || transform.eulerAngles.y >= 0.0f && transform.eulerAngles.y < 22.5f  && anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0))
            {
                    anim.Play(n_Clip2,0,0f);

            }
        }
        else if(mode == 2)
        {
            // This mode has no finished-state check. The matching state is played at time 0 on
            // every tick, so it restarts from its start every repeatRate seconds.
            if(transform.eulerAngles.y >= 22.5f)
            {
                if(transform.eulerAngles.y < 67.5f)
                {

                     anim.Play(nE_Clip2,0,0f);

                }
            }

            if(transform.eulerAngles.y >= 67.5f)
            {
                if(transform.eulerAngles.y < 112.5f)
                {
                     anim.Play(e_Clip2,0,0f);

                }
            }

            if(transform.eulerAngles.y >= 112.5f)
            {
                if(transform.eulerAngles.y < 157.5f)
                {
                     anim.Play(sE_Clip2,0,0f);

                }
            }
            if(transform.eulerAngles.y >= 157.5f)
            {
                if(transform.eulerAngles.y < 202.5f)
                {
                     anim.Play(s_Clip2,0,0f);

                }
            }
            if(transform.eulerAngles.y >= 202.5f)
            {
                if(transform.eulerAngles.y < 247.5f)
                {
                     anim.Play(sW_Clip2,0,0f);

                }
            }
            if(transform.eulerAngles.y >= 247.5f)
            {
                if(transform.eulerAngles.y < 292.5f)
                {
                     anim.Play(w_Clip2,0,0f);

                }
            }
            if(transform.eulerAngles.y >= 292.5f)
            {
                if(transform.eulerAngles.y < 337.5f)
                {
                     anim.Play(nW_Clip2,0,0f);

                }
            }
            // Same wrap-around test for north as above, without the animator state conditions.
            if(transform.eulerAngles.y >= 337.5f && transform.eulerAngles.y <= 360.0f || transform.eulerAngles.y >= 0.0f && transform.eulerAngles.y < 22.5f)
            {
                    anim.Play(n_Clip2,0,0f);

            }
        }

    }
}
