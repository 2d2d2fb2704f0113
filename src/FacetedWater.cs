/*
 * Animates a mesh's vertex heights. Start gives each vertex a random PingPong length within range,
 * and every frame Update sets each vertex's y from it, so the vertices rise and fall out of step.
 */
using System;
using UnityEngine;

public class FacetedWater : MonoBehaviour {
	
	public Vector2 range = new Vector2(.1f,1f);
	public float speed = 1;
	
	private float[] randomTimes;
	private Mesh mesh;

	void Start () {
		mesh = GetComponent<MeshFilter>().mesh;
		
		int i=0;

		randomTimes = new float[ mesh.vertices.Length ];

		for (;i<mesh.vertices.Length;i++)
		{
			randomTimes[i] = UnityEngine.Random.Range(range.x,range.y);
		}
	}

	void Update()
	{
		mesh = GetComponent<MeshFilter>().mesh;

		Vector3[] vertices = mesh.vertices;
		Vector3[] normals = mesh.normals;

		for (int  i = 0; i<vertices.Length; i++)
		{
			// PingPong runs from 0 up to randomTimes[i] and back, so a vertex given 0.5 climbs to
			// 0.5, then drops to 0.
			vertices[i].y = 1 * Mathf.PingPong(Time.time * speed , randomTimes[i]) ;
		}
		mesh.vertices = vertices;
	}
	
}
