using UnityEngine;

/// <summary>
/// Resets the rotation every frame, because the marker is parented to moving targets.
/// </summary>
public class target_ui : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.rotation = Quaternion.Euler(270,0,0);
	}
}
