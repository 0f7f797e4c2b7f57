/*
 * Feeds an animator's Mode and Direction floats on a timer, with one-shot clip restarts. Start
 * sets Direction to 0 and Mode to 2, then schedules ChangeFacing to begin after 6 s. Each tick
 * pushes mode, may play a melt or default state when resetBool is set, and otherwise maps the yaw
 * to a Direction code. OnEnable and OnDisable resume and stop the timer.
 */
using UnityEngine;

public class SpriteFacingParametricScript : MonoBehaviour 
{
	Animator anim;
	/// <summary>
	/// A float compared for exact equality, so only whole values like 5 or 6 trigger the special
	/// cases.
	/// </summary>
	public float mode;
	public float repeatRate = 0.1f;
	/// <summary>
	/// One-shot request. The next tick whose mode is 5, 6, 0 or 1 plays that mode's state and
	/// clears this flag.
	/// </summary>
	public bool resetBool;
	private bool beginProcessing;
	// Use this for initialization
	void Start () 
	{
		anim = GetComponentInChildren<Animator>();
		anim.SetFloat("Direction", 0f);
		anim.SetFloat("Mode", 2f);

		// First call after 6 s, then every repeatRate seconds.
		InvokeRepeating("ChangeFacing",6.0f,repeatRate);
		
		
	}
	
	/// <summary>
	/// On the first enable anim is still null, because OnEnable runs before Start. So only later
	/// enables schedule from here, with the same 6 s delay.
	/// </summary>
	void OnEnable()
	{
		// Start runs only once, so enabling the object again resumes ChangeFacing here.
		if(anim) InvokeRepeating("ChangeFacing",6.0f,repeatRate);
	}

	void OnDisable()
	{
		CancelInvoke();
	}
	
	void ChangeFacing()
	{
		anim.SetFloat("Mode", mode);
		
		if(mode == 5)//if melt ("MeltUp")
		{
            if(resetBool)
            {
			    // Layer -1 plays the first state with this name, and time 0 starts it from the
			    // beginning.
			    anim.Play("MeltUpClip",-1, 0f);
			    resetBool = false;
                anim.SetFloat("Direction", 0f);
                // Returning skips the direction bands for this tick, so Direction stays at 0.
                return;
            }
		}
		
		else if(mode == 6)//if Melt
		{
            if(resetBool)
            {
			    anim.Play("MeltDownClip",-1, 0f);
			    resetBool = false;
                anim.SetFloat("Direction", 0f);
                return;
            }
		}
		
		if(mode == 0 || mode == 1)//if ball
		{
            if(resetBool)
            {
			    // There is no return here, so Direction is still updated below on the same tick.
			    anim.Play("DefaultState");
			    resetBool = false;
            }
		}
		
		
		
		// Same eight-band codes as SpriteFacingMecanim writes to AnimNumber. For example, y = 300
		// gives 7.
		if(transform.eulerAngles.y >= 22.5f)
		{
			if(transform.eulerAngles.y < 67.5f)
			{
				anim.SetFloat("Direction", 9f);
				
			}
		}
		
		if(transform.eulerAngles.y >= 67.5f)
		{
			if(transform.eulerAngles.y < 112.5f)
			{
				anim.SetFloat("Direction", 6f);
				
				
			}
		}
		
		if(transform.eulerAngles.y >= 112.5f)
		{
			if(transform.eulerAngles.y < 157.5f)
			{
				anim.SetFloat("Direction", 3f);
				
				
			}
		}
		if(transform.eulerAngles.y >= 157.5f)
		{
			if(transform.eulerAngles.y < 202.5f)
			{
				anim.SetFloat("Direction", 2f);
				
				
			}
		}
		if(transform.eulerAngles.y >= 202.5f)
		{
			if(transform.eulerAngles.y < 247.5f)
			{
				anim.SetFloat("Direction", 1f);
				
				
			}
		}
		if(transform.eulerAngles.y >= 247.5f)
		{
			if(transform.eulerAngles.y < 292.5f)
			{
				anim.SetFloat("Direction", 4f);
				
				
			}
		}
		if(transform.eulerAngles.y >= 292.5f)
		{
			if(transform.eulerAngles.y < 337.5f)
			{
				anim.SetFloat("Direction", 7f);
				
				
			}
		}
		if(transform.eulerAngles.y >= 337.5f && transform.eulerAngles.y <= 360f || transform.eulerAngles.y >= 0.0f && transform.eulerAngles.y < 22.5f)
		{
			anim.SetFloat("Direction", 8f);
			
		}
	}
}
