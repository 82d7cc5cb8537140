/*
 * Each frame moves every vertex of this object's mesh by Perlin noise that drifts with time. It
 * always starts from the vertices captured on the first Update, so the offsets don't pile up.
 */
using UnityEngine;

[System.Serializable]
public class CrumpleMesh: MonoBehaviour {

	public float scale = 1.0f;
	public float speed = 1.0f;
	public bool recalculateNormals;
 
	private Vector3[] baseVertices;
	private Perlin noise;
	 
	// Use this for initialization
	public virtual void Start () {
		noise = new Perlin();
	}
	 
	// Update is called once per frame
	// Mesh Crumple
	public virtual void Update () {
		  Mesh mesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;
		  
		  if (baseVertices == null) {
				  baseVertices = mesh.vertices;
		  }
		  
		  Vector3[] vertices = new Vector3[baseVertices.Length];
		  // A distinct phase per axis makes the x, y and z displacements differ; y and z sample
		  // the already shifted x and y.
		  float phaseX = Time.time * speed + 0.1365143f;
		  float phaseY = Time.time * speed + 1.21688f;
		  float phaseZ = Time.time * speed + 2.5564f;
		  
		  for (int i = 0; i < vertices.Length; i++) {
				  Vector3 vertex = baseVertices[i];
				  vertex.x += noise.Noise(phaseX + vertex.x, phaseX + vertex.y, phaseX + vertex.z) * scale;
				  vertex.y += noise.Noise(phaseY + vertex.x, phaseY + vertex.y, phaseY + vertex.z) * scale;
				  vertex.z += noise.Noise(phaseZ + vertex.x, phaseZ + vertex.y, phaseZ + vertex.z) * scale;
				  vertices[i] = vertex;
		  }
		  
		  mesh.vertices = vertices;
		  
		  if (recalculateNormals) {
			  mesh.RecalculateNormals();
		  }
		  
		  // Bounds are refreshed so culling follows the moved vertices.
		  mesh.RecalculateBounds();
	}

	public virtual void Main () {}
}
