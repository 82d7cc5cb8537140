/*
 * Draws a red line over the camera image after rendering, from a point fixed by pressing Space to
 * the current mouse position.
 */
using UnityEngine;

[System.Serializable]
public class glLinesTest: MonoBehaviour {
	public Material mat;
	//use for normalized from [0-1]
	private Vector3 startVertex;
	private Vector3 mousePos;
	
	// Update is called once per frame
	public virtual void Update () {
		mousePos = Input.mousePosition;
		if (Input.GetKeyDown(KeyCode.Space)) {
			// Dividing by the screen size gives coordinates from 0 to 1, the range GL.LoadOrtho
			// maps across the screen.
			startVertex = new Vector3(mousePos.x/Screen.width ,mousePos.y/Screen.height,0);
		}
	}
	
	//use for drawing
	public virtual void OnPostRender () {
		// Without a material nothing is drawn, and the error repeats every frame.
		if (!mat) {
			Debug.LogError("Please Assign a material on the inspector");
			return;
		}
		
		//this will push the current system matrix for later restore 
		GL.PushMatrix();
		
		mat.SetPass(0);
		
		
		//Reset the current matrix to the "identity"
		GL.LoadOrtho();
		
		//GL.LINES for lines, GL.TRIANGLES_STRIP for triangles.
		GL.Begin(GL.LINES);
		//Change the color of your drawline to red
		GL.Color(Color.red);
		
		//draw the line from the start vertex to the mouse position.
		GL.Vertex(startVertex);
		GL.Vertex(new Vector3(mousePos.x/Screen.width , mousePos.y/Screen.height, 0));
		
		//We have to end it.
		GL.End();
		//restore the original system matrix.
		
		GL.PopMatrix();
	}

	public virtual void Main () {
		startVertex = new Vector3(0, 0, 0);
	}
}
