using UnityEngine;

/// <summary>
/// Pins the rotation each frame so the plane keeps facing the same way whatever its parent does.
/// </summary>
public class sp_fly_plane : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = Quaternion.Euler (180, 0, 0);
	}
}
