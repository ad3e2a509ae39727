using UnityEngine;

public class camera_target : MonoBehaviour {
	/// <summary>
	/// Must be assigned in the inspector; Update reads it every frame.
	/// </summary>
	public Transform camera; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Follows the camera in x and y only; z keeps the marker's own depth.
		gameObject.transform.position = new Vector3(camera.transform.position.x, camera.transform.position.y, gameObject.transform.position.z);
	}
}
