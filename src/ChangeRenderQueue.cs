/*
 * Sets this renderer's own material instance to newRenderQueueNumber once at Start.
 */
using UnityEngine;

public class ChangeRenderQueue : MonoBehaviour {
	public int newRenderQueueNumber = -1;

	void Start () {
		GetComponent<Renderer>().material.renderQueue = newRenderQueueNumber;
	}
}
