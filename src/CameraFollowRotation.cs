using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraFollowRotation : MonoBehaviour
{	
	// The target we are following
	public Transform target ;
	public bool landingMode;
	// The distance in the x-z plane to the target
	public float distance = 3.0f;
	// the height we want the camera to be above the target
	public float height = 3.0f;
	public float damping = 5.0f;
	
	// Whether to smoothly interpolate towards the target's rotation
	public bool smoothRotation = true;
	
	// Whether to follow the target's rotation from behind
	public bool followBehind = true;
	public float rotationDamping = 10.0f;

	void OnDisable()
	{
		CancelInvoke();
	}
	
	void Update ()
	{			

		if(landingMode == false)
		{
			
		if (smoothRotation)
		{
				
				Quaternion rotation = Quaternion.LookRotation(target.position - transform.position, target.up);
								rotation.eulerAngles = new Vector3(10.0f, rotation.eulerAngles.y, rotation.eulerAngles.z);
											
				transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * rotationDamping);
			}
		
		else
		{
			transform.LookAt(target, target.up);
		}

		}

		else
		{

				transform.position += Vector3.up /20;


				Quaternion rotation = Quaternion.LookRotation(target.position - transform.position, target.up);
								rotation.eulerAngles = new Vector3(90.0f, rotation.eulerAngles.y, rotation.eulerAngles.z);

				transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * rotationDamping/20);

		}
    }
}
