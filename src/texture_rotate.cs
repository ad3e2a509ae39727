using UnityEngine;

/// <summary>
/// Scrolls the main texture along v only, by 0.1 per second.
/// </summary>
public class texture_rotate : MonoBehaviour {
private float flowSpeed = 0.1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		float offset = Time.time * flowSpeed;
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(0f,offset));
	}
}
