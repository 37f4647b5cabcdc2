using UnityEngine;

// BEZ AtlasConnector ODKAZU
// S OPERACEMI S TEXTURAMI SEBOU
public class TextureOperations : MonoBehaviour {
	public static TextureOperations instance;
	public Transform actPrefab;
	public int elementsInLine;
	
	void Start () {
		if(instance == null){
			instance = this;
		}
	}
	
	void Update () {
	
	}
	
	public void Initialize(int elementsCount){
		
	}

	//Method for moving UVs by XY offset.
	//Returns the array of moved coordinates.
	public static Vector2[] MoveUvByOffset(Vector2[] actUv, Vector2 uvOffset){
		// The array is changed in place and the same reference is returned, so the caller's UV
		// array is modified too.
		for(int i=0;i<actUv.Length; i++){
			actUv[i] += uvOffset;
		}
		
		return actUv;
	}	
	
	//Method for scaling the mesh UVs by given float scaler
	//Returns the array of scaled coordinated.
	public Vector2[] ScaleUv( Vector2[] actUv, float scale){
		// Scales in place around the UV origin (0,0), not the centre; for example (1, 0.5) times 2
		// gives (2, 1).
		for (int i=0; i<actUv.Length; i++){
			actUv[i] *= scale;
		}
		
		return actUv;
	}
	
	
	
	//VRACI *TILING* VECTOR PODLE ZADANEHO ENUM TYPU
	public static Vector2 TilingToAtlasElementOfType(GraphicsComponent type){
		// Any type without a case returns (0,0), which would collapse the tiling.
		Vector2 tempTiling = new Vector2();
		
		switch (type){
		case GraphicsComponent.SmallBanner:
			tempTiling = new Vector2(1f, 0.325f);
			Debug.Log("TILING VECTOR: " + tempTiling.ToString());
			break;
		}
		
		return tempTiling;
	}
	
	// VYTVORI MESH POMOCI FUNKCE CreateMeshOfType, VYTVORI MESHFILTER A VRATI HO
	public MeshFilter CreateMeshFilterOfType(GraphicsComponent type){
		// A MeshFilter is a component, so it gets a GameObject of its own.
		MeshFilter meshFilter = new GameObject(type.ToString()).AddComponent<MeshFilter>();
		Mesh mesh = CreateMeshOfType(type);
		meshFilter.mesh = mesh;
		
		return meshFilter;
	}
	
	/// <summary>
	/// Types without a case get an empty mesh with no vertices.
	/// </summary>
	public static Mesh CreateMeshOfType(GraphicsComponent type){
		Mesh mesh = new Mesh();
		Vector3[] newVerts;
		Vector2[] newUVs;
		
		switch (type){
		case GraphicsComponent.SmallBanner:
			//Nove vertizy meshu
			newVerts = new Vector3[]{
				new Vector3(0,1,0),									//topleft
				new Vector3(1,1,0),									//topright
				new Vector3(1, 1 - 0.625f,0),						//bottomright
				new Vector3(0, 1 - 0.625f,0)						//bottomleft
			};
		
			//Defaultni texturove mapping
			
			newUVs = new Vector2[newVerts.Length];
			// UVs copy the vertex XY, so the quad samples the top 0.625 of the texture (v from
			// 0.375 to 1).
			for (int i=0; i<newUVs.Length; i++){
				newUVs[i] = new Vector2(newVerts[i].x, newVerts[i].y);
			}
			
			
			//Aplikovani textury
			mesh.vertices = newVerts;
			mesh.uv = newUVs;
			mesh.uv1 = newUVs;
			// Two triangles over the four corners in the order topleft, topright, bottomright,
			// bottomleft: 0-1-2 and 2-3-0.
			mesh.triangles = new int[] { 0, 1, 2, 2, 3, 0 };
			
			// Optimize may reorder vertex data, so do it only after vertices, UVs and triangles
			// are all set.
			mesh.Optimize();
			break;
		}
		
		return mesh;
	}
	
	
	
	
	//HERNI DEBUG METODY PRO MESH - PODPORU ATLASU
	
	public void DebugMeshVerticles(Mesh debugMesh){
		Debug.Log("Mesh: " + debugMesh.name + " verticles:");
		
		for(int i = 0; i < debugMesh.vertices.Length; i++){
			Debug.Log(debugMesh.vertices[i].ToString());
		}
		
		Debug.Log(" --- --- --- ");
		
	}
	
	public void DebugMeshTriangles(Mesh debugMesh){
		Debug.Log("Mesh: " + debugMesh.name + " triangles:");
		
		for(int i = 0; i < debugMesh.triangles.Length; i++){
			Debug.Log(debugMesh.triangles[i].ToString());
		}
		
		Debug.Log(" --- --- --- ");
	}
	
	public enum GraphicsComponent: int{
		SmallBanner,
	}
	
	public void DebugMeshUv(Mesh debugMesh){
		Debug.Log("UVUVUVUVUVUUVUV");
		Debug.Log("uv:");
		foreach(var uv in debugMesh.uv){
			Debug.Log(uv.ToString());
		}
		Debug.Log("uv1:");
		foreach(var uv in debugMesh.uv1){
			Debug.Log(uv.ToString());
		}
		Debug.Log("uv2:");
		foreach(var uv in debugMesh.uv2){
			Debug.Log(uv.ToString());
		}
	}
	
}
