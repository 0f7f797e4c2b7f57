/*
 * Animates the mesh's vertex heights every frame with a travelling sine wave plus Perlin noise.
 */
using UnityEngine;

public class WaveGen : MonoBehaviour
{
	Vector3[] baseHeight;

	public float amplitude = 0.1f;
	public float speed = 1.0f;
	public float noiseStrength = 1f;
	public float noiseWalk = 1f;

    void Update()
	{
		Mesh mesh = GetComponent<MeshFilter>().mesh;

		if (baseHeight == null)
				baseHeight = mesh.vertices;

		Vector3[] vertices = new Vector3[baseHeight.Length];
		for (int i = 0; i < vertices.Length; i++)
		{
			Vector3 vertex = baseHeight[i];
			vertex.y += Mathf.Sin(Time.time * speed + baseHeight[i].x + baseHeight[i].y + baseHeight[i].z) * amplitude;
			// PerlinNoise returns mostly values from 0 to 1, so this term lifts the surface by up
			// to about noiseStrength.
			vertex.y += Mathf.PerlinNoise(baseHeight[i].x + noiseWalk, baseHeight[i].y + Mathf.Sin(Time.time * 0.1f)) * noiseStrength;
			vertices[i] = vertex;
		}
		mesh.vertices = vertices;
		mesh.RecalculateNormals();
	}
}
