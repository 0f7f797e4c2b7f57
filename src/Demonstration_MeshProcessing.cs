/*
 * For each object in g, builds a new object with the same position, rotation and scale, giving it
 * an outline mesh from MeshProcessor drawn with mat.
 */
using UnityEngine;

public class Demonstration_MeshProcessing : MonoBehaviour {

	public GameObject[] g;
	public Material mat;

	// Use this for initialization
	void Start () {
		foreach(GameObject go in g){
			Mesh mesh = go.GetComponent<MeshFilter> ().mesh;
			Mesh outlineMesh = MeshProcessor.processForOutlineMesh (mesh); 
			GameObject newGo = new GameObject ();
			newGo.transform.position = go.transform.position;
			newGo.transform.rotation = go.transform.rotation;
			newGo.transform.localScale = go.transform.localScale;
			newGo.name = go.name + " processed outline";
			MeshFilter meshFilter = newGo.AddComponent<MeshFilter> ();
			meshFilter.mesh = outlineMesh;
			MeshRenderer meshRenderer = newGo.AddComponent<MeshRenderer> ();
			meshRenderer.material = mat;
			// Dividing by the x scale keeps the outline width steady in world units: at scale 2
			// the shader gets 0.025. Each renderer's material is its own instance, so widths do
			// not clash.
			meshRenderer.material.SetFloat ("_Width", 0.05f / go.transform.localScale.x);
		}
	}
}
