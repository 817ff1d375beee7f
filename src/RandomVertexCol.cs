/*
 * Paints every vertex of this object's mesh with one shared random colour, including a random
 * alpha, at start, then disables itself.
 */
using UnityEngine;

public class RandomVertexCol : MonoBehaviour {

	// Use this for initialization
	void Start () {
		var color = new Color(Random.value, Random.value, Random.value,Random.value);
		var mesh = GetComponent<MeshFilter>().mesh;
		var verts = mesh.vertices;
		var colors = new Color[verts.Length];
		for (var x = 0; x < verts.Length; x++)
		{
			colors[x] = color;
		}
		mesh.colors = colors;
		enabled = false;
	}
}
