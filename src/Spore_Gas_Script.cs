/*
 * Releases three bursts of gas, 1, 1.5 and 2 seconds after start, at gasHeight above this object's
 * origin. Each burst spawns eight copies of the Gas prefab and gives each an impulse of gasForce
 * in one of eight compass directions on the X-Z plane, straight and diagonal. Each copy is
 * destroyed after gasLifetime seconds. The three bursts are scheduled separately and do not depend
 * on one another.
 */
using UnityEngine;

public class Spore_Gas_Script : MonoBehaviour {

	private Transform myTransform;
	private float gasHeight;
	public GameObject Gas;
	public float gasForce;
	private float gasLifetime = 2f;

	void Start ()
	{
		// Invoke runs on scaled time, so slow motion delays the bursts by the same factor.
		Invoke ("MakeGas", 1);

		Invoke ("MakeGas", 1.5f);

		Invoke ("MakeGas", 2);

	}

	void MakeGas ()
	{
		myTransform = transform;
		
		GameObject newGld1 = Instantiate (Gas, myTransform.TransformPoint (0, gasHeight, 0), Quaternion.identity) as GameObject;
		// Gas must carry a Rigidbody, or GetComponent returns null and this line throws.
		newGld1.GetComponent <Rigidbody>().AddForce (0, 0, -gasForce, ForceMode.Impulse);
		// Each copy lasts 2 seconds, so clouds from consecutive bursts exist at the same time.
		Destroy (newGld1, gasLifetime);
		
		GameObject newGld2 = Instantiate (Gas, myTransform.TransformPoint (0, gasHeight, 0), Quaternion.identity) as GameObject;
		// Diagonal pushes put gasForce on both axes, so the impulse is about 1.41 times as strong.
		// For example, gasForce 2 gives about 2.83.
		newGld2.GetComponent <Rigidbody>().AddForce (-gasForce, 0, -gasForce, ForceMode.Impulse);
		Destroy (newGld2, gasLifetime);
		
		GameObject newGld3 = Instantiate (Gas, myTransform.TransformPoint (0, gasHeight, 0), Quaternion.identity) as GameObject;
		newGld3.GetComponent <Rigidbody>().AddForce (-gasForce, 0, 0, ForceMode.Impulse);
		Destroy (newGld3, gasLifetime);
		
		
		GameObject newGld4 = Instantiate (Gas, myTransform.TransformPoint (0, gasHeight, 0), Quaternion.identity) as GameObject;
		newGld4.GetComponent <Rigidbody>().AddForce (-gasForce, 0, gasForce, ForceMode.Impulse);
		Destroy (newGld4, gasLifetime);
		
		
		GameObject newGld5 = Instantiate (Gas, myTransform.TransformPoint (0, gasHeight, 0), Quaternion.identity) as GameObject;
		newGld5.GetComponent <Rigidbody>().AddForce (0, 0, gasForce, ForceMode.Impulse);
		Destroy (newGld5, gasLifetime);
		
		
		GameObject newGld6 = Instantiate (Gas, myTransform.TransformPoint (0, gasHeight, 0), Quaternion.identity) as GameObject;
		newGld6.GetComponent <Rigidbody>().AddForce (gasForce, 0, gasForce, ForceMode.Impulse);
		Destroy (newGld6, gasLifetime);
		
		
		GameObject newGld7 = Instantiate (Gas, myTransform.TransformPoint (0, gasHeight, 0), Quaternion.identity) as GameObject;
		newGld7.GetComponent <Rigidbody>().AddForce (gasForce, 0, 0, ForceMode.Impulse);
		Destroy (newGld7, gasLifetime);
		
		
		GameObject newGld8 = Instantiate (Gas, myTransform.TransformPoint (0, gasHeight, 0), Quaternion.identity) as GameObject;
		newGld8.GetComponent <Rigidbody>().AddForce (gasForce, 0, -gasForce, ForceMode.Impulse);
		Destroy (newGld8, gasLifetime);
	}
}
