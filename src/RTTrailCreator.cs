/*
 * Builds a mesh from the tank-mesh vertices that lie within 30 units of TrailCreatorCenter with no
 * collider in between. FixedUpdate collects these vertices only while the animation is stopped and
 * the object is active, and starts over whenever HasRestarted rises. Update turns the list into
 * triangles on this object's MeshFilter every frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(MeshFilter))]
public class RTTrailCreator : MonoBehaviour
{
    public GameObject TrailCreatorAnimation;
    public Transform TrailCreatorCenter;

    public GameObject TankMesh;
    List<Vector3> TankMeshVertices = new List<Vector3>();

    List<Vector3> meshVertices = new List<Vector3>();
    List<Color32> meshColors = new List<Color32>();
    List<Vector2> meshUV = new List<Vector2>();
    List<int> meshTriangles = new List<int>();

    public UserInterface UserInterface;
    int CurrentRestarted;

    RaycastHit hit;

    public virtual void Start()
    {

    }

    public virtual void FixedUpdate()
    {       
        if (TrailCreatorAnimation.GetComponent<Animation>().isPlaying)
        {
            return;
        }

        if(!TrailCreatorAnimation.active)
        {
            return;
        }

        // CurrentRestarted starts at 0, so nothing is collected until HasRestarted first exceeds
        // 0.
        if (UserInterface.HasRestarted > CurrentRestarted)
        {
            TankMeshVertices.Clear();
            TankMeshVertices = ((MeshFilter)TankMesh.GetComponent(typeof(MeshFilter))).mesh.vertices.ToList();

            meshVertices.Clear();
            meshUV.Clear();

            v = 0;
            
            CurrentRestarted = UserInterface.HasRestarted;
        }

        // The scan resumes from the field v, so it covers every vertex in one call. Later calls
        // skip the scan until a restart resets v to 0.
        for (; v < TankMeshVertices.Count; v++)
        {
            // The mesh's vertices are local to the tank; the center and the rays are in world space.
            Vector3 WorldVertex = TankMesh.transform.TransformPoint(TankMeshVertices[v]);
            if (DistanceTest(TrailCreatorCenter.position, WorldVertex, 30))
            {
                Vector3 Dir = TrailCreatorCenter.position - WorldVertex;
                Dir.Normalize();

                // A collider within 30 units along the ray toward the center shadows the vertex,
                // so it is skipped.
                if (Physics.Raycast(WorldVertex, Dir, out hit, 30))
                {
                    continue;
                }

                meshVertices.Add(TankMeshVertices[v]);
                meshUV.Add(new Vector2(0, 0));
            }
        }
    }

    int v;

    public virtual void Update()
    {    
        // With no collected vertices, the mesh keeps what it last held.
        if (meshVertices.Count == 0)
        {
            return;
        }
        
        Mesh mesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;

        int i = 0;
        meshTriangles.Clear();
        while (i < meshVertices.Count * 6)
        {
            meshTriangles.Add(0);
            i++;
        }

        // Each step writes triangles (ii, ii+1, ii+2) and (ii+2, ii+1, ii+3). For example, 5
        // vertices fill ii 0 and 1, which is 12 of the 30 indices; the rest stay 0.
        for(int ii = 0; ii < meshVertices.Count - 3; ii++)
        {
            // our results
            meshTriangles[ii * 6 + 0] = ii;
            meshTriangles[ii * 6 + 1] = ii + 1;
            meshTriangles[ii * 6 + 2] = ii + 2;
            meshTriangles[ii * 6 + 3] = ii + 2;
            meshTriangles[ii * 6 + 4] = ii + 1;
            meshTriangles[ii * 6 + 5] = ii + 3;
        }

        mesh.MarkDynamic();
        // Clearing first drops the old triangles, so a shorter vertex list after a restart is
        // accepted; the new triangles then refer to vertices that exist.
        mesh.Clear();
        mesh.vertices = meshVertices.ToArray();
        mesh.uv = meshUV.ToArray();
        mesh.triangles = meshTriangles.ToArray();

    }

    /// <summary>
    /// The test is inclusive: a distance exactly equal to MaxDistance counts as in range.
    /// </summary>
    public virtual bool DistanceTest(Vector3 Pos1, Vector3 Pos2, float MaxDistance)
    {
        bool IsInDistance = false;    
        float distance = Vector3.Distance(Pos1, Pos2);

        // Check to see if the two transforms are within range of each other
        if (distance > MaxDistance)
        {

        }
        else
        {
            IsInDistance = true;
        }

        return IsInDistance;
    }
}
