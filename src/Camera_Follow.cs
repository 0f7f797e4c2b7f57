using UnityEngine;

public class Camera_Follow : MonoBehaviour
{
	public bool freezeY = false;
    private Vector3 velocity = Vector3.zero;
    public float zOffset = 25f;
    public float dampTime;
    private float initialDampTime;
    public Transform target;
    private float initialY;

    void Start()
    {
        initialY = transform.localPosition.y;
        transform.position = target.position;
		initialDampTime = dampTime;
    }

    void Update()
    {

		if (freezeY) 
		{
			transform.position = new Vector3 (transform.localPosition.x, initialY, transform.localPosition.z);
		}
		dampTime = initialDampTime;

        if (target)
        { // The 'target' variable is public - so just drag the player object that you want the camera to follow onto the 'target' field.
            Vector3 point = target.position - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(.5f, .5f, zOffset));
			Vector3 delta = transform.position + point;
			transform.position = Vector3.SmoothDamp( transform.position, delta, ref velocity, dampTime );
        }

		if (freezeY) 
		{
			transform.position = new Vector3 (transform.localPosition.x, initialY, transform.localPosition.z);
		}
    }
}
