/*
 * Swaps this object's sprite every frame to match the z rotation of a separate rotator object and
 * publishes a matching angle. Update picks one of two sixteen-sprite sets using a static facing
 * flag from Mover_2D_Jetman. It then walks sixteen 22.5° bands offset by 11.25°. Each matching
 * band writes its sprite and sets Jetman_AngleClamp to the band's lower bound plus angleMod. If no
 * band matches, the previous frame's sprite and clamp stay in place.
 */
using UnityEngine;

public class SpriteFacingJetman : MonoBehaviour 
{
#region private
	/// <summary>
	/// SpriteRenderer on this same object, fetched in Start. Update writes to it every frame, so it
	/// must be present.
	/// </summary>
	SpriteRenderer spRend;
	/// <summary>
	/// Offset added to each band's lower bound to produce Jetman_AngleClamp. For example, 11.25 +
	/// (-168.75) = -157.5 and 348.75 + (-168.75) = 180.
	/// </summary>
	float angleMod = -168.75f;
#endregion


#region public
    /// <summary>
    /// Sprites for facing right: sp1 covers the band starting at 11.25° and so on up to sp15 at
    /// 326.25°, while sp16 covers the band around 0°.
    /// </summary>
    public Sprite sp1;
    public Sprite sp2;
    public Sprite sp3;
    public Sprite sp4;
    public Sprite sp5;
    public Sprite sp6;
    public Sprite sp7;
    public Sprite sp8;
    public Sprite sp9;
    public Sprite sp10;
    public Sprite sp11;
    public Sprite sp12;
    public Sprite sp13;
    public Sprite sp14;
    public Sprite sp15;
    public Sprite sp16;
    /// <summary>
    /// The matching sixteen sprites used when facingRight is false.
    /// </summary>
    public Sprite sp1b;
    public Sprite sp2b;
    public Sprite sp3b;
    public Sprite sp4b;
    public Sprite sp5b;
    public Sprite sp6b;
    public Sprite sp7b;
    public Sprite sp8b;
    public Sprite sp9b;
    public Sprite sp10b;
    public Sprite sp11b;
    public Sprite sp12b;
    public Sprite sp13b;
    public Sprite sp14b;
    public Sprite sp15b;
    public Sprite sp16b;
    /// <summary>
    /// Its z euler angle drives the sprite choice. It must be assigned, since Update reads it every
    /// frame.
    /// </summary>
    public GameObject myRotator;
    /// <summary>
    /// Rewritten in Update as the current band's lower bound plus angleMod. It is public, so other
    /// components can read it.
    /// </summary>
    public float Jetman_AngleClamp;
    private float myRotatorSavedZ;
#endregion

    void Start()
    {
		spRend = GetComponent<SpriteRenderer>();
    }

	void Update()
	{

			// Logs the rotator's z angle on every frame.
			Debug.Log (myRotator.transform.eulerAngles.z);

			
			// Static flag on Mover_2D_Jetman that selects the sprite set. Both branches use the
			// same sixteen bands and clamp values.
			if(Mover_2D_Jetman.facingRight)
			{
			//facing right!

			    if(myRotator.transform.eulerAngles.z >= 11.25f)
		        {
			        // Each band needs the rotator's z at or above its lower bound and this
			        // object's own y below the band's upper bound. The checks run in order and
			        // each match overwrites the previous one. So when y is 0, the highest band
			        // whose lower bound z reaches wins. For example, z = 40 matches sp1 then sp2,
			        // fails sp3 at 56.25, and leaves sp2 with a clamp of 33.75 - 168.75 = -134.25.
			        if(transform.eulerAngles.y < 33.75f)
			        {
				        spRend.sprite = sp1;
                        Jetman_AngleClamp = 11.25f+angleMod;

			        }
		        }

		        if(myRotator.transform.eulerAngles.z >= 33.75f)
		        {
			        if(transform.eulerAngles.y < 56.25)
			        {
				        spRend.sprite = sp2;
                        Jetman_AngleClamp = 33.75f+angleMod;
			        }
		        }

		        if(myRotator.transform.eulerAngles.z >= 56.25f)
		        {
			        if(transform.eulerAngles.y < 78.75f)
			        {
				        spRend.sprite = sp3;
                        Jetman_AngleClamp = 56.25f+angleMod;
			        }
		        }

		        // If this object's y is at or above a band's upper bound, that band is skipped
		        // even when z qualifies. With a large y, none of the first fifteen bands may write
		        // anything.
		        if(myRotator.transform.eulerAngles.z >= 78.75f)
		        {
			        if(transform.eulerAngles.y < 101.25f)
			        {
				        spRend.sprite = sp4;
                        Jetman_AngleClamp = 78.75f+angleMod;
			        }
		        }

		        if(myRotator.transform.eulerAngles.z >= 101.25f)
		        {
			        if(transform.eulerAngles.y < 123.75f)
			        {
				        spRend.sprite = sp5;
                        Jetman_AngleClamp = 101.25f+angleMod;
			        }
		        }

		        if(myRotator.transform.eulerAngles.z >= 123.75f)
		        {
			        if(transform.eulerAngles.y < 146.25f)
			        {
				        spRend.sprite = sp6;
                        Jetman_AngleClamp = 123.75f+angleMod;
			        }
		        }
		
		        if(myRotator.transform.eulerAngles.z >= 146.25f)
		        {
			        if(transform.eulerAngles.y < 168.75f)
			        {
				        spRend.sprite = sp7;
                        Jetman_AngleClamp = 146.25f+angleMod;
			        }
		        }

		        // For this band the clamp works out to 168.75 - 168.75 = 0.
		        if(myRotator.transform.eulerAngles.z >= 168.75f)
		        {
			        if(transform.eulerAngles.y < 191.25f)
			        {
				        spRend.sprite = sp8;
                        Jetman_AngleClamp = 168.75f+angleMod;
			        }
		        }

		        if(myRotator.transform.eulerAngles.z >= 191.25f)
		        {
			        if(transform.eulerAngles.y < 213.75f)
			        {
				        spRend.sprite = sp9;
                        Jetman_AngleClamp = 191.25f+angleMod;
			        }
		        }

		        if(myRotator.transform.eulerAngles.z >= 213.75f)
		        {
			        if(transform.eulerAngles.y < 236.25f)
			        {
				        spRend.sprite = sp10;
                        Jetman_AngleClamp = 213.75f+angleMod;
			        }
		        }
		
		        if(myRotator.transform.eulerAngles.z >= 236.25f)
		        {
			        if(transform.eulerAngles.y < 258.75f)
			        {
				        spRend.sprite = sp11;
                        Jetman_AngleClamp = 236.25f+angleMod;
			        }
		        }

		        if(myRotator.transform.eulerAngles.z >= 258.75f)
		        {
			        if(transform.eulerAngles.y < 281.25f)
			        {
				        spRend.sprite = sp12;
                        Jetman_AngleClamp = 258.75f+angleMod;
			        }
		        }

		        if(myRotator.transform.eulerAngles.z >= 281.25f)
		        {
			        if(transform.eulerAngles.y < 303.75f)
			        {
				        spRend.sprite = sp13;
                        Jetman_AngleClamp = 281.25f+angleMod;
			        }
		        }

		        if(myRotator.transform.eulerAngles.z >= 303.75f)
		        {
			        if(transform.eulerAngles.y < 326.25f)
			        {
				        spRend.sprite = sp14;
                        Jetman_AngleClamp = 303.75f+angleMod;
			        }
		        }

		        if(myRotator.transform.eulerAngles.z >= 326.25f)
		        {
			        if(transform.eulerAngles.y < 348.75f)
			        {
				        spRend.sprite = sp15;
                        Jetman_AngleClamp = 326.25f+angleMod;
			        }
		        }

		        // z at or above 348.75, or below 11.25, is the band around zero. It is split
		        // because eulerAngles wraps at 360. It has no y condition, so it sets sp16 for
		        // those angles whatever y is. && binds tighter than ||.
		        if(myRotator.transform.eulerAngles.z >= 348.75f && myRotator.transform.eulerAngles.z <= 360.0f || myRotator.transform.eulerAngles.z >= 0.0f && myRotator.transform.eulerAngles.z < 11.25f)
		        {
				    spRend.sprite = sp16;
                    Jetman_AngleClamp = 348.75f+angleMod;
		         }

                 else if (myRotator.transform.eulerAngles.z < 0.001f)
                 {
                    spRend.sprite = sp16;
                    Jetman_AngleClamp = 348.75f+angleMod;
                 }
            
		    }

		else
        {
		    //facing left
		    if(myRotator.transform.eulerAngles.z>= 11.25f)
		    {
			    // The left-facing branch mirrors the right one band for band, using the b sprites
			    // and the same clamp values.
			    if(transform.eulerAngles.y < 33.75f)
			    {
				    spRend.sprite = sp1b;
                    Jetman_AngleClamp = 11.25f+angleMod;
			    }
		    }

		    if(myRotator.transform.eulerAngles.z >= 33.75f)
		    {
			    if(transform.eulerAngles.y < 56.25)
			    {
				    spRend.sprite = sp2b;
                    Jetman_AngleClamp = 33.75f+angleMod;
			    }
		    }

		    if(myRotator.transform.eulerAngles.z >= 56.25f)
		    {
			    if(transform.eulerAngles.y < 78.75f)
			    {
				    spRend.sprite = sp3b;
                    Jetman_AngleClamp = 56.25f+angleMod;
			    }
		    }

		    if(myRotator.transform.eulerAngles.z >= 78.75f)
		    {
			    if(transform.eulerAngles.y < 101.25f)
			    {
				    spRend.sprite = sp4b;
                    Jetman_AngleClamp = 78.75f+angleMod;
			    }
		    }

		    if(myRotator.transform.eulerAngles.z >= 101.25f)
		    {
			    if(transform.eulerAngles.y < 123.75f)
			    {
				    spRend.sprite = sp5b;
                    Jetman_AngleClamp = 101.25f+angleMod;
			    }
		    }

		    if(myRotator.transform.eulerAngles.z >= 123.75f)
		    {
			    if(transform.eulerAngles.y < 146.25f)
			    {
				    spRend.sprite = sp6b;
                    Jetman_AngleClamp = 123.75f+angleMod;
			    }
		    }
		
		    if(myRotator.transform.eulerAngles.z >= 146.25f)
		    {
			    if(transform.eulerAngles.y < 168.75f)
			    {
				    spRend.sprite = sp7b;
                    Jetman_AngleClamp = 146.25f+angleMod;
			    }
		    }

		    if(myRotator.transform.eulerAngles.z >= 168.75f)
		    {
			    if(transform.eulerAngles.y < 191.25f)
			    {
				    spRend.sprite = sp8b;
                    Jetman_AngleClamp = 168.75f+angleMod;
			    }
		    }

		    if(myRotator.transform.eulerAngles.z >= 191.25f)
		    {
			    if(transform.eulerAngles.y < 213.75f)
			    {
				    spRend.sprite = sp9b;
                    Jetman_AngleClamp = 191.25f+angleMod;
			    }
		    }

		    if(myRotator.transform.eulerAngles.z >= 213.75f)
		    {
			    if(transform.eulerAngles.y < 236.25f)
			    {
				    spRend.sprite = sp10b;
                    Jetman_AngleClamp = 213.75f+angleMod;
			    }
		    }
		
		    if(myRotator.transform.eulerAngles.z >= 236.25f)
		    {
			    if(transform.eulerAngles.y < 258.75f)
			    {
				    spRend.sprite = sp11b;
                    Jetman_AngleClamp = 236.25f+angleMod;
			    }
		    }

		    if(myRotator.transform.eulerAngles.z >= 258.75f)
		    {
			    if(transform.eulerAngles.y < 281.25f)
			    {
				    spRend.sprite = sp12b;
                    Jetman_AngleClamp = 258.75f+angleMod;
			    }
		    }

		    if(myRotator.transform.eulerAngles.z >= 281.25f)
		    {
			    if(transform.eulerAngles.y < 303.75f)
			    {
				    spRend.sprite = sp13b;
                    Jetman_AngleClamp = 281.25f+angleMod;
			    }
		    }

		    if(myRotator.transform.eulerAngles.z >= 303.75f)
		    {
			    if(transform.eulerAngles.y < 326.25f)
			    {
				    spRend.sprite = sp14b;
                    Jetman_AngleClamp = 303.75f+angleMod;
			    }
		    }

		    if(myRotator.transform.eulerAngles.z >= 326.25f)
		    {
			    if(transform.eulerAngles.y < 348.75f)
			    {
				    spRend.sprite = sp15b;
                    Jetman_AngleClamp = 326.25f+angleMod;
			    }
		    }

		    // Same wrap-around band as in the right branch, here setting sp16b.
		    if(myRotator.transform.eulerAngles.z >= 348.75f && myRotator.transform.eulerAngles.z <= 360.0f || myRotator.transform.eulerAngles.z >= 0.0f && myRotator.transform.eulerAngles.z < 11.25f)
		    {
				    spRend.sprite = sp16b;
                    Jetman_AngleClamp = 348.75f+angleMod;
		         }

                 else if (myRotator.transform.eulerAngles.z < 0.001f)
                 {
                    spRend.sprite = sp16b;
                    Jetman_AngleClamp = 348.75f+angleMod;
                 }
            
		}			
	}
}
