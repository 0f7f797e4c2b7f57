using UnityEngine;

// class that causes enemy to chase towards player

public class Boss_Chase : MonoBehaviour
{
    public float checkRate = 0.1f;
    public float detectionRadius = 5f;
    public float speed = 2f; // how fast enemy chases player
	public float damping = 2f; //1 is normal, higher numbers result in snappier turn
    public LayerMask detectionLayer; // which layer enemy will look for when deciding to chase player
    Transform myTransform;
    Collider[] hitColliders; // an array that will collect any colliders it finds that meet range
    public bool flee;
	int fleeInt = 1; // gets changed to -1 if enemy needs to flee
    float nextCheck;
    Rigidbody rb;
    Vector3 direction;
    Vector3 facing;
	[HideInInspector] public float initialSpeed;
	float savedVelocityY;
	Quaternion rotation;

    void Start()
    {
		initialSpeed = speed;
        rb = GetComponent<Rigidbody>();
        myTransform = transform;
    }

    void FixedUpdate()
    {

		if (flee) 
		{
			fleeInt = -1;
		}
		else 
		{
			fleeInt = 1;
		}

        CheckIfPlayerInRange();
    }

    void CheckIfPlayerInRange()
    {

        hitColliders = Physics.OverlapSphere(myTransform.position, detectionRadius, detectionLayer);

        if (hitColliders.Length > 0)
        {
			if (Time.time > nextCheck)
			{
                rb.AddForce(0f, 0f, 0f, ForceMode.VelocityChange);
				nextCheck = Time.time + checkRate;

				direction = (hitColliders[0].transform.position - myTransform.position).normalized * speed * fleeInt;
				Vector3 lookPos = new Vector3(hitColliders[0].transform.position.x, transform.position.y, hitColliders[0].transform.position.z);
				transform.LookAt(lookPos);

				rotation = Quaternion.LookRotation(lookPos - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			}

			rb.AddForce(direction.x, (direction.y + transform.position.y) / 2f, direction.z, ForceMode.Acceleration);
        }
    }
}
