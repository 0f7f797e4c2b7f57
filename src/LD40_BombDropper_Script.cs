/*
 * Drops a bomb here on BombButton, at most once per bombRate seconds, and raises the audio
 * manager's drop flag. If bombAcquired is false at Start, the component removes itself.
 */
using UnityEngine;

public class LD40_BombDropper_Script : MonoBehaviour
{
	public float bombRate;
	private float nextBomb;
	public GameObject bombPrefab;
	
	void Start ()
	{
		if(!Mover_2D_Sidescroller.bombAcquired){
			Destroy (this);
		}
	}
	

	void Update ()
	{
		if(Input.GetButtonDown("BombButton") && Time.time > nextBomb){
			LD40_AudioManagerScript.drop_SEBool = true;
			Instantiate(bombPrefab, transform.position, Quaternion.identity);
			nextBomb = Time.time + bombRate;
		}
	}
}
