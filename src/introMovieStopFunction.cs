using UnityEngine;

public class introMovieStopFunction : MonoBehaviour {
	
	/// <summary>
	/// Set in the inspector; this script does not use it yet.
	/// </summary>
	public GameObject sceneCtrl;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
