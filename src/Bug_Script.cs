/*
 * Picks a facing clip from the object's Y rotation ten times a second. It restarts a clip only
 * once the current one has played through and no transition is running.
 */
using UnityEngine;

//This is for straight line moving bugs (exactly along an axis).

public class Bug_Script : MonoBehaviour 
{
	Animator anim;
	public string northClip;
	public string eastClip;
	public string southClip;
	public string westClip;
	Rigidbody rb;

	void Start () 
	{
		anim = GetComponentInChildren <Animator>();
		InvokeRepeating ("ChangeFacing", .1f, .1f);

		transform.GetChild(0).transform.localPosition = new Vector3(0, .25f, 0);
	}

	void ChangeFacing () 
	{


        if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !anim.IsInTransition(0))
		{


			// Each test covers a 45-degree sector. For example, y = 90 falls in [67.5, 112.5) and
			// plays eastClip. From 22.5 to 157.5 plays east, 157.5 to 202.5 south, 202.5 to 337.5
			// west, and the rest north.
			if (transform.eulerAngles.y >= 360-337.5f && transform.eulerAngles.y < 360-292.5f)
			{
				anim.Play(eastClip, 0, 0f);
			}
			if (transform.eulerAngles.y >= 360-292.5f && transform.eulerAngles.y < 360-247.5f)
			{
				anim.Play(eastClip, 0, 0f);
			}
			if (transform.eulerAngles.y >= 360-247.5f && transform.eulerAngles.y < 360-202.5f)
			{
				anim.Play(eastClip, 0, 0f);
			}
			if (transform.eulerAngles.y >= 360-202.5f && transform.eulerAngles.y < 360-157.5f)
			{
				anim.Play(southClip, 0, 0f);
			}
			if (transform.eulerAngles.y >= 360-157.5f && transform.eulerAngles.y < 360-112.5f)
			{
				anim.Play(westClip, 0, 0f);
			}
			if (transform.eulerAngles.y >= 360-112.5f && transform.eulerAngles.y < 360-67.5f)
			{
				anim.Play(westClip, 0, 0f);
			}
			if (transform.eulerAngles.y >= 360-67.5f && transform.eulerAngles.y < 360-22.5f)
			{
				anim.Play(westClip, 0, 0f);
			}
			// North wraps around zero, so it takes 337.5 through 360 or 0 up to 22.5.
			if (transform.eulerAngles.y >= 360-22.5f && transform.eulerAngles.y <= 360f ||
				transform.eulerAngles.y >= 0 && transform.eulerAngles.y < 360-337.5f)
			{
				anim.Play(northClip, 0, 0f);
			}
		}
    }
}
