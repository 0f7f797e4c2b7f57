using UnityEngine;

public class Earthworm_Legs_Script : MonoBehaviour
{
    public Transform target; // Where the legs will be aiming

     public float smoothTime; // Smoothing time for the movement

    public float animationOffsetAmount;

    private Animator anim;

    Vector3 velocity = Vector3.zero; // Speed in each direction

    void Start()
    {
        //offset the animation between the three child objects with legs
        anim = GetComponent<Animator>();
        anim.Play("Earthworm_Legs_Clip", -1, animationOffsetAmount);
    }

    void Update()
    {
        // Calculates the new position we want the foot object to move to
        Vector3 newPosition = target.TransformPoint(new Vector3(0, 0, 2f));

        // Makes the foot object move towards the new position
        transform.position = Vector3.SmoothDamp(transform.position, newPosition, ref velocity, smoothTime);
    }
}
