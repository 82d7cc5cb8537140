/*
 * Draws a ribbon mesh from a public list of sections that this class never appends to, and reveals
 * it gradually. LateUpdate shows or hides the renderer from the interface. It clears everything
 * when the interface's restart count rises or before the trail switches on. Otherwise it rebuilds
 * every UpdateViewEvery calls: it grows the vertex lists, turns 50 randomly chosen hidden sections
 * opaque, writes positions for new sections and triangles for new gaps, and splits off a copy past
 * BrakeMesh quads.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof(MeshFilter))]
public class WaterTrailFan: MonoBehaviour {

        public UserInterface UserInterface;

        private int CurrentRestarted;
        
        public Transform TargetObject;
        
        public float height = 2.0f;

        public float time = Mathf.Infinity;
        
        public bool alwaysUp;

        public float minDistance = 0.1f;

        public Color[] PressureColor;

        public float Pressure = 1f;

        private float DisplayPresure = 1f;

        private string DisplayColor = "";

        public Color CurrentColor = Color.white;

        public bool CreateTrail;

        public bool FinishedTrail;

        public bool BreakTrail;

        public int SwitchOnAfter = 1;

        public int timer;

        public int UpdateViewEvery = 4;

        public int Counter;
			
		public float TankHeight;

		private int NewVerts;

		private int s;

		private int i;

		private int SectionsLength;

		private int MeshLength;

		/// <summary>
		/// Only read and recoloured here: LateUpdate overwrites each new section's vertcolor and
		/// reads point, upDir and breakTrailPoint.
		/// </summary>
		public UnityScript.Lang.Array sections = new UnityScript.Lang.Array();

		private List<Vector3> meshVertices = new List<Vector3>();

		private List<Color> meshColors = new List<Color>();

		private List<Vector2> meshUV = new List<Vector2>();

		private List<int> meshTriangles = new List<int>();

		public ProductSettings ProductSettings;

		public int BrakeMesh = 30000;

		public GameObject MeshHolderPrefab;

		private float p;

		private float colP;

		public float FadeInFor = 20f;

		private float FadeCount;

		private float Fade;

		/// <summary>
		/// Counts random colour picks since the last restart; once FinishedTrail is set and this
		/// exceeds twice the section count, rebuilding stops.
		/// </summary>
		private int colLimit;

		private int TestCol;
		

		public virtual void FixedUpdate () {
			if (FinishedTrail) return;
			
			SectionsLength = sections.length;
			

		}

		public virtual void LateUpdate () {

			// Renderer visibility follows ViewRTWT every frame, even while the trail is off or
			// finished.
			if (UserInterface.ViewRTWT) GetComponent<Renderer>().enabled = true; else GetComponent<Renderer>().enabled = false;
			// Load MeshFilter
			Mesh mesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;
			mesh.MarkDynamic();

			if (timer > SwitchOnAfter){
 			CreateTrail = true; 
			}
 			timer++;


			// Each rise in the interface's restart count clears the trail once, and storing the
			// new count stops it clearing again next frame. The fade counters and colLimit are
			// reset only here.
			if (UserInterface.HasRestarted > CurrentRestarted){

				sections.length = 0;

				mesh.Clear();

				NewVerts = 0;
				meshVertices.Clear();
				meshColors.Clear();
				meshUV.Clear();
				meshTriangles.Clear();
				i = 0;
				FadeCount = 0;
				Fade = 0;
				colLimit = 0;
				CurrentRestarted = UserInterface.HasRestarted;
			}


			// Create the Mesh

			if (!CreateTrail){

				// Before switch-on the geometry is cleared each frame, but the fade counters and
				// colLimit are left as they are.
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
				// With UpdateViewEvery 4, three calls return here and the fourth rebuilds.
				if (UpdateViewEvery > Counter) return;
				Counter = 0;
				if (sections.length < 2){
					return;
				}
				int count = meshVertices.Count;
				// New vertices start in the first pressure colour with that colour's alpha, and
				// each new section's vertcolor is overwritten with it, twice per section because i
				// / 2 repeats.
				for (int i = count; i < sections.length * 2; i++)
				{
					meshVertices.Add(Vector3.zero);
					meshColors.Add(PressureColor[0]);
					((WaterTrailFanSection)sections[i / 2]).vertcolor = PressureColor[0];
					meshUV.Add(Vector2.zero);

					
				}
				WaterTrailFanSection previousSection = (WaterTrailFanSection)sections[0];
				WaterTrailFanSection section = (WaterTrailFanSection)sections[0];
				WaterTrailFanSection nextSection = (WaterTrailFanSection)sections[0];

				// Example: with 100 sections and 50 picks per rebuild, colLimit reaches 250 after
				// the fifth rebuild, which exceeds 200, so a finished trail stops updating the
				// mesh.
				if (FinishedTrail && colLimit > sections.length * 2)
				{
					return;
				}

				// Color Fade-In
				FadeCount = FadeCount + Time.deltaTime;
				Fade = FadeCount / FadeInFor + 0.2f;

				int CheckColor;
				// Reveals up to 50 sections per rebuild, stopping once no section is left whose
				// alpha is not exactly 1. Each pick redraws a random index until its first
				// vertex's alpha is not exactly 1, then sets both vertices opaque in the
				// section's vertcolor. Random.Range with int arguments excludes the upper bound,
				// so indices stay inside the list.
				for (CheckColor = 0; (CheckColor < 50) && meshColors.Exists(c => c.a != 1); CheckColor++)
				{
					int index = UnityEngine.Random.Range(0, sections.length);
					bool flag = true;
                    if (meshColors[index * 2 + 0].a == 1) flag = false;
                    while (!flag)
                    {
                    	index = UnityEngine.Random.Range(0, sections.length);
                    	if (meshColors[index * 2 + 0].a == 1) flag = false; else flag = true;
						TestCol++;		
					}

					section = (WaterTrailFanSection)sections[index];

					meshColors[index * 2 + 0] = new Color(section.vertcolor.r, 
														  section.vertcolor.g, 
														  section.vertcolor.b, 1f);
					meshColors[index * 2 + 1] = new Color(section.vertcolor.r, 
														  section.vertcolor.g, 
														  section.vertcolor.b, 1f);

					// At either end the picked section stands in for the missing neighbour.
					if (index - 1 >= 0)
					{
						previousSection = (WaterTrailFanSection)sections[index - 1];
					}
					else previousSection = section;
					if (index < sections.length - 1)
					{
						nextSection = (WaterTrailFanSection)sections[index + 1];
					}
					else nextSection = section;

					//
					// New Mesh Color Creation
					//

					if (section.breakTrailPoint || previousSection.breakTrailPoint || nextSection.breakTrailPoint)
					
					{	
						
						meshColors[index * 2 + 0] = new Color(section.vertcolor.r, 
															  section.vertcolor.g, 
															  section.vertcolor.b, 0f);
						meshColors[index * 2 + 1] = new Color(section.vertcolor.r, 
															  section.vertcolor.g, 
															  section.vertcolor.b, 0f);
						
					}

					colLimit++;

				}


				Matrix4x4 worldToLocalMatrix = transform.worldToLocalMatrix;

				Vector3 vector;
				
				// NewVerts persists, so positions are written once per section; even vertices take
				// point and odd ones upDir, converted to this object's local space.
				while (NewVerts < sections.length)
				{
					if (NewVerts - 1 >= 0)
					{
						previousSection = (WaterTrailFanSection)sections[NewVerts - 1];
					}
					
					section = (WaterTrailFanSection)sections[NewVerts];

					if (NewVerts < sections.length - 1)
					{
						nextSection = (WaterTrailFanSection)sections[NewVerts + 1];
					}
					
					vector = transform.TransformDirection(Vector3.up);

					if (section.breakTrailPoint || nextSection.breakTrailPoint || previousSection.breakTrailPoint) vector = Vector3.zero;

					meshVertices[NewVerts * 2 + 0] = worldToLocalMatrix.MultiplyPoint(section.point);
					meshVertices[NewVerts * 2 + 1] = worldToLocalMatrix.MultiplyPoint(section.upDir);
					meshUV[NewVerts * 2 + 0] = new Vector2(0f, 0f);
					meshUV[NewVerts * 2 + 1] = new Vector2(1f, 1f);

					if (NewVerts < sections.length - 1)
					{
						nextSection = (WaterTrailFanSection)sections[NewVerts + 1];
					}
					else
					{
						nextSection = (WaterTrailFanSection)sections[NewVerts];
					}

						NewVerts++;
					
				}

				
				int count2 = meshTriangles.Count;
				// The loop variable is i2, leaving the field i, which counts quads already
				// indexed, for the while loop below; three sections need 12 indices.
				for (int i2 = count2; i2 < ((sections.length - 1) * 2) * 3; i2++)
				{
					meshTriangles.Add(0);
				}
				while (i < (meshTriangles.Count) / 6) 
				{
				   	// Quad k uses vertices 2k to 2k+3 as triangles (2k, 2k+1, 2k+2) and (2k+2,
				   	// 2k+1, 2k+3).
				   	meshTriangles[i * 6 + 0] = i * 2 + 0;
				   	meshTriangles[i * 6 + 1] = i * 2 + 1;
				   	meshTriangles[i * 6 + 2] = i * 2 + 2;
				   	meshTriangles[i * 6 + 3] = i * 2 + 2;
				   	meshTriangles[i * 6 + 4] = i * 2 + 1;
				   	meshTriangles[i * 6 + 5] = i * 2 + 3;
				   	i++;
				}


				// Vertices go in before triangles, so the indices never exceed the vertex count
				// when assigned; colours are float Colors here.
				mesh.vertices = meshVertices.ToArray();
				mesh.colors = meshColors.ToArray();
				mesh.uv = meshUV.ToArray();
				mesh.triangles = meshTriangles.ToArray();

				//
				// Next Mesh is needed after BrakeMesh segments
				//
				if (i > BrakeMesh){


					// Past BrakeMesh quads the piece is copied into a new holder at the world
					// origin with no parent, and the trail restarts empty, while the fade counters
					// and colLimit carry on.
					GameObject MeshHolder = null;

					MeshHolder = Instantiate(MeshHolderPrefab, new Vector3(0,0,0), Quaternion.identity) as GameObject;
					Mesh meshSection = ((MeshFilter)MeshHolder.GetComponent(typeof(MeshFilter))).mesh;

					meshSection.vertices = mesh.vertices;
					meshSection.colors32 = mesh.colors32;
					meshSection.uv = mesh.uv;
					meshSection.triangles = mesh.triangles;

					MeshHolder.SetActive(true);

					if (UserInterface.ViewWT) MeshHolder.GetComponent<Renderer>().enabled = true; else MeshHolder.GetComponent<Renderer>().enabled = false;

					// Vectices Clear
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
