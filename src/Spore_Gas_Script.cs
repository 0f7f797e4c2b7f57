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
		
		GameObject newGas1 = Instantiate (Gas, myTransform.TransformPoint (0, gasHeight, 0), Quaternion.identity);
		// Gas must carry a Rigidbody, or GetComponent returns null and this line throws.
		newGas1.GetComponent <Rigidbody>().AddForce (0, 0, -gasForce, ForceMode.Impulse);
		// Each copy lasts 2 seconds, so clouds from consecutive bursts exist at the same time.
		Destroy (newGas1, gasLifetime);
		
		GameObject newGas2 = Instantiate (Gas, myTransform.TransformPoint (0, gasHeight, 0), Quaternion.identity);
		// Diagonal pushes put gasForce on both axes, so the impulse is about 1.41 times as strong.
		// For example, gasForce 2 gives about 2.83.
		newGas2.GetComponent <Rigidbody>().AddForce (-gasForce, 0, -gasForce, ForceMode.Impulse);
		Destroy (newGas2, gasLifetime);
		
		GameObject newGas3 = Instantiate (Gas, myTransform.TransformPoint (0, gasHeight, 0), Quaternion.identity);
		newGas3.GetComponent <Rigidbody>().AddForce (-gasForce, 0, 0, ForceMode.Impulse);
		Destroy (newGas3, gasLifetime);
		
		
		GameObject newGas4 = Instantiate (Gas, myTransform.TransformPoint (0, gasHeight, 0), Quaternion.identity);
		newGas4.GetComponent <Rigidbody>().AddForce (-gasForce, 0, gasForce, ForceMode.Impulse);
		Destroy (newGas4, gasLifetime);
		
		
		GameObject newGas5 = Instantiate (Gas, myTransform.TransformPoint (0, gasHeight, 0), Quaternion.identity);
		newGas5.GetComponent <Rigidbody>().AddForce (0, 0, gasForce, ForceMode.Impulse);
		Destroy (newGas5, gasLifetime);
		
		
		GameObject newGas6 = Instantiate (Gas, myTransform.TransformPoint (0, gasHeight, 0), Quaternion.identity);
		newGas6.GetComponent <Rigidbody>().AddForce (gasForce, 0, gasForce, ForceMode.Impulse);
		Destroy (newGas6, gasLifetime);
		
		
		GameObject newGas7 = Instantiate (Gas, myTransform.TransformPoint (0, gasHeight, 0), Quaternion.identity);
		newGas7.GetComponent <Rigidbody>().AddForce (gasForce, 0, 0, ForceMode.Impulse);
		Destroy (newGas7, gasLifetime);
		
		
		GameObject newGas8 = Instantiate (Gas, myTransform.TransformPoint (0, gasHeight, 0), Quaternion.identity);
		newGas8.GetComponent <Rigidbody>().AddForce (gasForce, 0, -gasForce, ForceMode.Impulse);
		Destroy (newGas8, gasLifetime);
	}
}
