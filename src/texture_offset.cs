using UnityEngine;

/// <summary>
/// Scrolls the main texture diagonally, with x at half speed and opposite to y.
/// </summary>
public class texture_offset : MonoBehaviour {
private float flowSpeed = 0.04f;

	// Use this for initialization
	void Start () {
	
	}
		

	// Update is called once per frame
	void Update () {
		// For example at Time.time = 10 the offset is 0.4, giving (-0.2, 0.4).
		float offset = Time.time * flowSpeed; 
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(-offset/2f,offset));
	}
}
