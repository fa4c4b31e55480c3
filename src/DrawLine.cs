/*
 * Draws a flat grid of lines in the XZ plane at height GridLine_YPos using the low-level GL API.
 * The lines use a material built in Awake from inline shader source. Drawing happens in
 * OnPostRender, which Unity calls only for components on a camera, so this must sit on a camera to
 * show anything.
 */
using UnityEngine;

public class DrawLine : MonoBehaviour {

	private Material mat;
	private Vector3 startVertex;
	private Vector3 mousePos;

	public float GridLine_YPos = 0.1f;
	public float GridLine_Count = 50;
	public float GridLine_Step = 1;
	public Color GridLine_Color = Color.gray;

	void Awake(){
		//A simple alpha-blended vertex-colored shader for drawing lines.
		mat = new Material("Shader \"Lines/Colored Blended\" {" +
		                   "SubShader { Pass { " +
		                   " Blend SrcAlpha OneMinusSrcAlpha " +
		                   " ZWrite Off Cull Off Fog { Mode Off } " +
		                   " BindChannels {" +
		                   " Bind \"vertex\", vertex Bind \"color\", color }" +
		                   "} } }");
	}

	void Update () {
		// Set every frame so the material and its shader are neither shown in the hierarchy nor
		// saved with the scene.
		mat.hideFlags = HideFlags.HideAndDontSave;
		mat.shader.hideFlags = HideFlags.HideAndDontSave;
	}
	
	//To show the lines, we're using a more low-level approach
	void OnPostRender () {
		if (!mat) {
			Debug.LogError("Please Assign a material on the inspector");
			return;
		}
		GL.PushMatrix();
		mat.SetPass(0);
		DrawGridInXZPlane(GridLine_Count, GridLine_Step);
		GL.PopMatrix();
	}
	
	void DrawAxis (float length){
		//creating user defined axis (x,y,z)
		//red line = X
		GL.Begin( GL.LINES );
		GL.Color( Color.red );
		GL.Vertex (new Vector3( 0,0,0) );
		GL.Vertex (new Vector3(length,0,0));
		
		//green line = Y
		GL.Color(Color.green);
		GL.Vertex (new Vector3(0,0,0));
		GL.Vertex (new Vector3(0,length,0));
		
		//Blue line = Z
		GL.Color(Color.blue);
		GL.Vertex (new Vector3(0,0,0));
		GL.Vertex (new Vector3(0,0,length));
		GL.End();
	}

	void DrawGridInXZPlane(float count, float step)
	{
		GL.Begin( GL.LINES );
		GL.Color( GridLine_Color );
		
		// Each loop draws 2*count/step+1 lines, step apart, spanning -count to count; with count 50
		// and step 1, that is 101 lines at x = -50, -49 … 50, each running from z = 50 to z = -50.
		for (int i=0; i<=count*2/step; i++) 
		{
			GL.Vertex (new Vector3(-1*count+i*step, GridLine_YPos, count));
			GL.Vertex (new Vector3(-1*count+i*step, GridLine_YPos, -1*count));
		}
		
		for (int j=0; j<=count*2/step; j++) 
		{
			GL.Vertex (new Vector3(-1*count, GridLine_YPos, count-j*step));
			GL.Vertex (new Vector3(count   , GridLine_YPos, count-j*step));
		}

		GL.End();
	}
}
