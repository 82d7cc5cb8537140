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
		  
		  if (Boo.Lang.Runtime.RuntimeServices.op_Equality(baseVertices, null)) {
				  baseVertices = mesh.vertices;
		  }
		  
		  Vector3[] array = new Vector3[baseVertices.Length];
		  // A distinct phase per axis makes the x, y and z displacements differ; y and z sample
		  // the already shifted x and y.
		  float num = Time.time * speed + 0.1365143f;
		  float num2 = Time.time * speed + 1.21688f;
		  float num3 = Time.time * speed + 2.5564f;
		  
		  for (int i = 0; i < array.Length; i++) {
				  Vector3 vector = baseVertices[i];
				  vector.x += noise.Noise(num + vector.x, num + vector.y, num + vector.z) * scale;
				  vector.y += noise.Noise(num2 + vector.x, num2 + vector.y, num2 + vector.z) * scale;
				  vector.z += noise.Noise(num3 + vector.x, num3 + vector.y, num3 + vector.z) * scale;
				  array[i] = vector;
		  }
		  
		  mesh.vertices = array;
		  
		  if (recalculateNormals) {
			  mesh.RecalculateNormals();
		  }
		  
		  // Bounds are refreshed so culling follows the moved vertices.
		  mesh.RecalculateBounds();
	}

	public virtual void Main () {}
}
