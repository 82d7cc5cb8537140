/*
 * Builds a growing ribbon mesh behind a moving target. FixedUpdate stores sections: each is two
 * world points around TargetObject, coloured from PressureColor by Pressure. Once the trail is
 * switched on, LateUpdate runs every UpdateViewEvery calls. It appends two vertices per new
 * section and two triangles per gap to lists kept between frames, then pushes them to the mesh.
 * Past BrakeMesh quads, the mesh is copied into a new prefab instance and all state restarts
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WaterTrailSection {

	public Vector3 point;

	public Vector3 upDir;

	public float time;

	public Color32 vertcolor;

	public bool breakTrailPoint;
}

[System.Serializable]
[RequireComponent (typeof(MeshFilter))]
public class WaterTrail: MonoBehaviour {

	public UserInterface UserInterface;

	private int CurrentRestarted;

	public Transform TargetObject;

	public float height = 2.0f;

	public float time = Mathf.Infinity;

	public bool alwaysUp = false;

	/// <summary>
	/// AddSection stores a new section only when the target is farther than this from the first
	/// stored section's point.
	/// </summary>
	public float minDistance = 0.1f;

	public Color32[] PressureColor;

	public float Pressure = 1f;

	private float DisplayPresure = 1f;

    private string DisplayColor = "";

	public object CurrentColor = UnityScript.Lang.UnityRuntimeServices.GetProperty(typeof(Color32), "white");

	public bool CreateTrail;

	public bool FinishedTrail;

	public bool BreakTrail = true;

	public int SwitchOnAfter = 1;

	public int timer;

	public int UpdateViewEvery = 4;

	public int Counter;

	public Transform RightObject;

	public float TankHeight;

	private int NewVerts;

	private int s;

	/// <summary>
	/// Counts the quads whose triangle indices are already written and persists across frames; the
	/// for loops in LateUpdate declare their own local i.
	/// </summary>
	private int i;

	private int SectionsLength;

	private int MeshLength;

	private UnityScript.Lang.Array sections = new UnityScript.Lang.Array();

	private List<Vector3> meshVertices = new List<Vector3>();

	private List<Color32> meshColors = new List<Color32>();

	private List<Vector2> meshUV = new List<Vector2>();

	private List<int> meshTriangles = new List<int>();

	public ProductSettings ProductSettings;

	public int BrakeMesh = 30000;

	public GameObject MeshHolderPrefab;

	private float p;

	private float colP;
	

	public virtual void FixedUpdate () {
		if (FinishedTrail) return;
		AddSection();
	}

	public virtual void AddSection () {
		Vector3 position = TargetObject.position;
		float time = Time.time;

		if (sections.length == 0 || (((WaterTrailSection)sections[0]).point - position).sqrMagnitude > minDistance * minDistance)
		{
			WaterTrailSection waterTrailSection = new WaterTrailSection();

			// Example: a target at (0,0,0) and RightObject at (2,0,0) give start (2,0,0), so point
			// is (-1,0,0) and upDir is (1,0,0), a segment centred on the target.
			Vector3 start = RightObject.position - TargetObject.position;
			float magnitude = start.magnitude;
			Vector3 direction = start / magnitude;

			waterTrailSection.point = position - start/2;
			waterTrailSection.upDir = position + start/2;

			// Example with five colours and MaxThrowDiameter 2: Pressure 1.5 gives 0.5, so p is 2,
			// floor 2, num 3 and colP 0, and the colour is entry 2; p of 2.5 would blend entries 2
			// and 3 halfway, and Pressure 3 or more gives the last entry.
			DisplayPresure = Pressure / (ProductSettings.MaxThrowDiameter*1.5f);
			p = DisplayPresure * (PressureColor.Length - 1);
			p = Mathf.Clamp(p, 0, (PressureColor.Length - 1));
			float floor = Mathf.Floor(p);
			float num = floor + 1;
			if (!(num <= (PressureColor.Length - 1))) {
				num = PressureColor.Length - 1;
			}
			colP = p % 1;
			CurrentColor = Color32.Lerp(PressureColor[(int)floor], PressureColor[(int)num], colP);

			waterTrailSection.vertcolor = (Color32)CurrentColor;

			// With BreakTrail on, every new section is marked, and LateUpdate then paints
			// transparent black around each marked section.
			if (BreakTrail)
			{
				waterTrailSection.breakTrailPoint = true;
			}

			waterTrailSection.time = time;

			sections.Add(waterTrailSection);
		}
		SectionsLength = sections.length;
	}

	public virtual void LateUpdate () {

		// timer is tested before it is incremented, so with SwitchOnAfter 1 the trail switches on
		// in the third LateUpdate; nothing here turns it off again.
		if (timer > SwitchOnAfter){
 			CreateTrail = true; 
		}
 		timer++;

		if (FinishedTrail) return;

		Mesh mesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;

		// Until switched on, everything is cleared every frame, so sections stored by FixedUpdate
		// beforehand are discarded.
		if (!CreateTrail){

			sections.length = 0;

			mesh.Clear();

			NewVerts = 0;
			meshVertices.Clear();
			meshColors.Clear();
			meshUV.Clear();
			meshTriangles.Clear();
			i = 0;
		}
		else{
			Counter++;
			// Rebuilds only on every UpdateViewEvery-th call: with 4, Counter reaches 1, 2 and 3
			// and returns, and the fourth call proceeds and resets it.
			if (UpdateViewEvery > Counter) return;
			Counter = 0;
			if (sections.length < 2){
				return;
			}
			int count = meshVertices.Count;
			for (int i = count; i < sections.length * 2; i++)
			{
				meshVertices.Add(Vector3.zero);
				meshColors.Add(new Color32(0, 0, 0, 0));
				meshUV.Add(Vector2.zero);
			}

			WaterTrailSection previousSection = (WaterTrailSection)sections[0];
			WaterTrailSection section = (WaterTrailSection)sections[0];
			WaterTrailSection nextSection = (WaterTrailSection)sections[0];
			Matrix4x4 worldToLocalMatrix = transform.worldToLocalMatrix;

			// NewVerts persists between calls, so only sections added since the last rebuild get
			// vertices; older vertices are not recomputed.
			while (NewVerts < sections.length)
			{
				if (NewVerts - 1 >= 0)
				{
					previousSection = (WaterTrailSection)sections[NewVerts - 1];
				}
				section = (WaterTrailSection)sections[NewVerts];
				if (NewVerts < sections.length - 1)
				{
					nextSection = (WaterTrailSection)sections[NewVerts + 1];
				}

				Vector3 upDir = section.upDir;

				meshVertices[NewVerts * 2 + 0] = worldToLocalMatrix.MultiplyPoint(section.point);
				meshVertices[NewVerts * 2 + 1] = worldToLocalMatrix.MultiplyPoint(section.upDir);
				meshUV[NewVerts * 2 + 0] = new Vector2(0f, 0f);
				meshUV[NewVerts * 2 + 1] = new Vector2(1f, 1f);

				meshColors[NewVerts * 2 + 0] = section.vertcolor;
				meshColors[NewVerts * 2 + 1] = section.vertcolor;

				if (NewVerts < sections.length - 1)
				{
					nextSection = (WaterTrailSection)sections[NewVerts + 1];
				}
				else
				{
					nextSection = (WaterTrailSection)sections[NewVerts];
				}
				// A break mark on this section or on a neighbour blanks this section's two colours
				// and the previous section's, hiding the quads on both sides.
				if (section.breakTrailPoint || nextSection.breakTrailPoint || previousSection.breakTrailPoint)
				{
					meshColors[NewVerts * 2 + 0] = new Color32(0, 0, 0, 0);
					meshColors[NewVerts * 2 + 1] = new Color32(0, 0, 0, 0);
					if (NewVerts - 1 >= 0)
					{
						meshColors[(NewVerts - 1) * 2 + 0] = new Color32(0, 0, 0, 0);
						meshColors[(NewVerts - 1) * 2 + 1] = new Color32(0, 0, 0, 0);
					}
				}
				NewVerts++;
			}

			int count2 = meshTriangles.Count;
			// Each gap between consecutive sections takes two triangles, six indices, so three
			// sections need 12.
			for (int i = count2; i < ((sections.length - 1) * 2) * 3; i++)
			{
				meshTriangles.Add(0);
			}
			while (i < (meshTriangles.Count) / 6) 
			{
			   	// Quad k joins vertices 2k to 2k+3; for k = 1 the triangles are (2,3,4) and
			   	// (4,3,5), both wound the same way.
			   	meshTriangles[i * 6 + 0] = i * 2 + 0;
			   	meshTriangles[i * 6 + 1] = i * 2 + 1;
			   	meshTriangles[i * 6 + 2] = i * 2 + 2;
			   	meshTriangles[i * 6 + 3] = i * 2 + 2;
			   	meshTriangles[i * 6 + 4] = i * 2 + 1;
			   	meshTriangles[i * 6 + 5] = i * 2 + 3;
			   	i++;
			}

			mesh.MarkDynamic();

			// Vertices are assigned before triangles, so the new indices never point past the
			// vertex array when they are set.
			mesh.vertices = meshVertices.ToArray();
			mesh.colors32 = meshColors.ToArray();
			mesh.uv = meshUV.ToArray();
			mesh.triangles = meshTriangles.ToArray();

			// Copies the finished piece into a new holder under the prefab's parent and at its
			// position, then empties this trail so the next piece starts fresh.
			if (i > BrakeMesh){

				GameObject MeshHolder = null;

				MeshHolder = Instantiate(MeshHolderPrefab, new Vector3(0,0,0), Quaternion.identity, MeshHolderPrefab.transform.parent) as GameObject;
				MeshHolder.transform.position = MeshHolderPrefab.transform.position;
				MeshHolder.transform.localEulerAngles = Vector3.zero;
				Mesh meshSection = ((MeshFilter)MeshHolder.GetComponent(typeof(MeshFilter))).mesh;

				meshSection.vertices = mesh.vertices;
				meshSection.colors32 = mesh.colors32;
				meshSection.uv = mesh.uv;
				meshSection.triangles = mesh.triangles;

				MeshHolder.SetActive(true);

				if (UserInterface.ViewWT) MeshHolder.GetComponent<Renderer>().enabled = true; else MeshHolder.GetComponent<Renderer>().enabled = false;

				sections.length = 0;

				mesh.Clear();

				NewVerts = 0;
				meshVertices.Clear();
				meshColors.Clear();
				meshUV.Clear();
				meshTriangles.Clear();
				i = 0;

			}
		}
 	}


		public virtual void Main () {}
}
