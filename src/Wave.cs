using UnityEngine;

public class Wave : MonoBehaviour {
	/// <summary>
	/// feq and feq1 are the time speeds of the main and secondary wave pairs; a scale of 0 removes
	/// that term.
	/// </summary>
	public float feq = 1f;//feq
	public float xScale;//x coord await
	public float xScale1 = 0.3f;
	public float yScale;//y coord await
	public float yScale1 = 0.5f;
	public float height;//wawe height
	public float height1 = 1.5f;
	public float feq1 = 0.4f;
	public float maxWaveHeight = 100f;
	Mesh mesh;//mesh meterial
	MeshFilter filter;//mesh filter
	Vector3[] vtxs;//mesh vertices
	Matrix4x4 mat;//translate model coord to world coord
	Plane plane;//ray cast plane
	float pDist;//ray cast distance
	int[] tris;//mesh triagnle indexes
	
	public WaterHit WaterHit;//struct with detecting data

	void Awake(){
		filter = GetComponent<MeshFilter>();//get mesh filter
		mesh = filter.mesh;
		vtxs = mesh.vertices;//get mesh vertices
		tris = mesh.triangles;
	}

	void Update(){
		// Cached here and reused by GetHit, so GetHit sees the transform and vertices of the last
		// Update.
		mat = transform.localToWorldMatrix;//model coord to world coord
		mesh = filter.mesh;
		vtxs = mesh.vertices;//get mesh vertices
		// Each vertex height comes from its world x and z but is written back as a local y; this
		// matches world height only while the object is unscaled and unrotated.
		for(int i = 0; i < vtxs.Length; i++){//modifi vertices Y value
			vtxs[i].y = GetY(mat.MultiplyPoint3x4(vtxs[i]));//pass vertices broadcast(mearging model to world sistem) to GetY
		}
		mesh.vertices = vtxs;// save vertices
		filter.mesh = mesh;//bak to filter
	}

	/// <summary>
	/// index is a triangle number, so its vertices are tris[index*3] to tris[index*3+2]; it must be
	/// below tris.Length / 3.
	/// </summary>
	public WaterHit GetHit(Vector3 pos, int index){//pos from outside chech, index - triangel indexes +: check trio vertices
		// The ray starts maxWaveHeight above pos and points down, so surfaces up to that height
		// above pos are found.
		Ray ray = new Ray(new Vector3(pos.x, pos.y+maxWaveHeight, pos.z), Vector3.down);//ray cast direction, +: 1st arg. - vector up (100 - maximum wave hight)

		Vector3 v1 = mat.MultiplyPoint3x4(vtxs[tris[index * 3]]);//checked triangle vertices Vector3 coordinates
		Vector3 v2 = mat.MultiplyPoint3x4(vtxs[tris[index * 3 + 1]]);
		Vector3 v3 = mat.MultiplyPoint3x4(vtxs[tris[index * 3 + 2]]);
		plane = new Plane(v1, v2, v3);//triangle detecting plane

		if(plane.Raycast(ray, out pDist)){//ray casting

			WaterHit.yPos = ray.GetPoint(pDist).y;//sending height value from water wave and normal value

			WaterHit.normal = plane.normal;
			
			return WaterHit;//WaterHit struct retuning
			
		}
		// On a miss the result is all zero: yPos 0 and a zero normal, which callers cannot tell
		// from a hit at height 0 without checking the normal.
		return new WaterHit();//default return
	}
	
	float GetY(Vector3 pos){
		// Example with height 1 and height1 1.5: the sum ranges over -5 to 5, since each pair of
		// terms spans -2 to 2.
		return(
		(xScale != 0 ? Mathf.Sin(pos.x/xScale+Time.time * feq) : 0f)+//>
		(yScale != 0 ? Mathf.Cos(pos.z/yScale+Time.time * feq) : 0f)
		) * height + 		//run value of 2 main waves and multiply by high
		(
		(xScale1 != 0 ? Mathf.Cos(pos.x/xScale1 +Time.time * feq1) : 0f)+//>
		(yScale1 != 0 ? Mathf.Sin(pos.z/yScale1 +Time.time * feq1) : 0f)
		) *height1;
	}

}
