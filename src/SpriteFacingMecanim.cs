/*
 * Drives a Mecanim blend through float parameters instead of playing clips directly. Every 0.1 s,
 * ChangeFacing maps the y angle, or the x angle when checkZ is set, to a numeric code in the
 * AnimNumber parameter. Each frame, Update can push mode into ModeNumber. It can also switch mode
 * between 0 and moveMode by comparing measured speed with idleSpeed.
 */
using UnityEngine;

public class SpriteFacingMecanim : MonoBehaviour {
	
	Animator anim;
	/// <summary>
	/// Sent to ModeNumber while setMode is on. While idleWhenSlow is on, it is overwritten every
	/// frame with 0 or moveMode.
	/// </summary>
	public int mode = 1;
	public bool setMode;
	/// <summary>
	/// When true, the bands are read from the x euler angle instead of y.
	/// </summary>
	public bool checkZ;
	public int moveMode = 1;
	public bool idleWhenSlow;
	public float idleSpeed = 0.1f;
	public float curSpeed;
	/// <summary>
	/// Starts at the origin, so the first speed sample measures the distance from there.
	/// </summary>
	Vector3 previousPosition;
	
	// Use this for initialization
	void Start () 
	{
		anim = GetComponentInChildren<Animator>();
		// A random playback speed between 0.8 and 1.2 keeps copies from animating in step.
		anim.speed = Random.Range(0.8f, 1.2f);
		InvokeRepeating("ChangeFacing",0.1f,0.1f);
		
		
	}
	
	/// <summary>
	/// Eight 45° bands, each setting AnimNumber to a fixed code. For example, an angle of 200 lies
	/// in [157.5, 202.5) and sets 2, while 350 or 10 sets 8.
	/// </summary>
	void ChangeFacing()
	{
		if(!checkZ)
		{
			if(transform.eulerAngles.y >= 22.5f)
			{
				if(transform.eulerAngles.y < 67.5f)
				{
					anim.SetFloat("AnimNumber", 9f);
					
					
				}
			}
			
			if(transform.eulerAngles.y >= 67.5f)
			{
				if(transform.eulerAngles.y < 112.5f)
				{
					anim.SetFloat("AnimNumber", 6f);
					
					
				}
			}
			
			if(transform.eulerAngles.y >= 112.5f)
			{
				if(transform.eulerAngles.y < 157.5f)
				{
					anim.SetFloat("AnimNumber", 3f);
					
					
				}
			}
			if(transform.eulerAngles.y >= 157.5f)
			{
				if(transform.eulerAngles.y < 202.5f)
				{
					anim.SetFloat("AnimNumber", 2f);
					
					
				}
			}
			if(transform.eulerAngles.y >= 202.5f)
			{
				if(transform.eulerAngles.y < 247.5f)
				{
					anim.SetFloat("AnimNumber", 1f);
					
					
				}
			}
			if(transform.eulerAngles.y >= 247.5f)
			{
				if(transform.eulerAngles.y < 292.5f)
				{
					anim.SetFloat("AnimNumber", 4f);
					
					
				}
			}
			if(transform.eulerAngles.y >= 292.5f)
			{
				if(transform.eulerAngles.y < 337.5f)
				{
					anim.SetFloat("AnimNumber", 7f);
					
					
				}
			}
			if(transform.eulerAngles.y >= 337.5f && transform.eulerAngles.y <= 360f || transform.eulerAngles.y >= 0.0f && transform.eulerAngles.y < 22.5f)
			{
				anim.SetFloat("AnimNumber", 8f);
				
			}
		}
		
		else
		{
			if(transform.eulerAngles.x >= 22.5f)
			{
				if(transform.eulerAngles.x < 67.5f)
				{
					anim.SetFloat("AnimNumber", 9f);
					
					
				}
			}
			
			if(transform.eulerAngles.x >= 67.5f)
			{
				if(transform.eulerAngles.x < 112.5f)
				{
					anim.SetFloat("AnimNumber", 6f);
					
					
				}
			}
			if(transform.eulerAngles.x >= 112.5f)
			{
				if(transform.eulerAngles.x < 157.5f)
				{
					anim.SetFloat("AnimNumber", 3f);
					
					
				}
			}
			if(transform.eulerAngles.x >= 157.5f)
			{
				if(transform.eulerAngles.x < 202.5f)
				{
					anim.SetFloat("AnimNumber", 2f);
					
					
				}
			}
			if(transform.eulerAngles.x >= 202.5f)
			{
				if(transform.eulerAngles.x < 247.5f)
				{
					anim.SetFloat("AnimNumber", 1f);
					
					
				}
			}
			if(transform.eulerAngles.x >= 247.5f)
			{
				if(transform.eulerAngles.x < 292.5f)
				{
					anim.SetFloat("AnimNumber", 4f);
					
					
				}
			}
			if(transform.eulerAngles.x >= 292.5f)
			{
				if(transform.eulerAngles.x < 337.5f)
				{
					anim.SetFloat("AnimNumber", 7f);
					
					
				}
			}
			if(transform.eulerAngles.x >= 337.5f && transform.eulerAngles.x <= 360f || transform.eulerAngles.x >= 0.0f && transform.eulerAngles.x < 22.5f)
			{
				anim.SetFloat("AnimNumber", 8f);
				
			}
			
			
			
			
		}
	}
	
	void Update()
	{
		if(setMode == true)
		{
			// This is pushed before the speed check below, so a mode change made this frame
			// reaches the animator on the next frame.
			anim.SetFloat("ModeNumber", mode);
		}
		
		if(idleWhenSlow == true)
		{
			var movement = transform.position - previousPosition;
			// Gives units per second. For example, 0.05 units moved in a 0.02 s frame gives 2.5.
			// That is above the default idleSpeed of 0.1, so mode becomes moveMode.
			curSpeed = movement.magnitude / Time.deltaTime;
			previousPosition = transform.position;
			
			
			
			if(curSpeed <= idleSpeed)
			{
				mode = 0;
			}
			else
			{
				mode = moveMode;
			}
		}
	}
	
}
