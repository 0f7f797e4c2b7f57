/*
 * Scrolls the renderer's main texture by the target's position times per-axis factors plus
 * time-based auto-scroll, and can shift this object's local position opposite to the target's
 * movement. Update compares the target with positions stored at its own end, so the shift builds
 * up frame by frame from the starting local position.
 */
using UnityEngine;

public class Parallax2D_TextureScroll : MonoBehaviour {

	public Transform targetPosition;
	public float parallaxFactor_Y;
	public float parallaxFactor_X = 0.5f;
	public float parallaxFactor_Y_ChangeTransformPosition;
	public float parallaxFactor_X_ChangeTransformPosition;
	public float autoScrollSpeed_X;
	public float autoScrollSpeed_Y;
	public Renderer rend;
	private float initialLocalYPosition;
	private float initialLocalXPosition;

	/// <summary>
	/// Both start at zero, so the first frame's delta equals the target's whole position.
	/// </summary>
	private float previousY;
	private float deltaY;
	private float previousX;
	private float deltaX;

	private float adjustedYPosition;
	private float adjustedXPosition;

	// Use this for initialization
	void Start () {
		initialLocalYPosition = transform.localPosition.y;
		initialLocalXPosition = transform.localPosition.x;
		rend = GetComponent<Renderer>();

		adjustedYPosition = initialLocalYPosition;
		adjustedXPosition = initialLocalXPosition;

		// Without an assigned target, uses the first child of a scene object found by name.
		if (!targetPosition) {
			targetPosition = GameObject.Find ("ChibiCaldavel_Prefab").transform.GetChild (0).transform;
		}
	}
	
	// Update is called once per frame
	void Update () {

		deltaY = targetPosition.position.y - previousY;
		deltaX = targetPosition.position.x - previousX;

		float moveVectorX = (targetPosition.position.x * parallaxFactor_X) + (Time.fixedTime * autoScrollSpeed_X); 
		float moveVectorY = (targetPosition.position.y * parallaxFactor_Y) + (Time.fixedTime * autoScrollSpeed_Y);


		// Factor 0.5 and a target rising 2 units lowers the layer by 1.
		adjustedYPosition += deltaY * parallaxFactor_Y_ChangeTransformPosition * -1f; 
		adjustedXPosition += deltaX * parallaxFactor_X_ChangeTransformPosition * -1f; 

		if(Mathf.Abs(moveVectorY) > 0.0001f){
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (moveVectorX, moveVectorY));
		}else{
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (moveVectorX, 0));
		}

		// An axis is written only when its factor is nonzero, and left untouched otherwise.
		if(Mathf.Abs(parallaxFactor_Y_ChangeTransformPosition) > 0.00001f){
			transform.localPosition = new Vector3 (transform.localPosition.x, adjustedYPosition, transform.localPosition.z);
		}

		if(Mathf.Abs(parallaxFactor_X_ChangeTransformPosition) > 0.00001f){
			transform.localPosition = new Vector3 (adjustedXPosition, transform.localPosition.y, transform.localPosition.z);
		}

		previousY = targetPosition.position.y;
		previousX = targetPosition.position.x;
	}
}
