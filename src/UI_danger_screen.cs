using UnityEngine;

/// <summary>
/// Copies sceneController.dangerScreen into this renderer's visibility every frame.
/// </summary>
public class UI_danger_screen : MonoBehaviour {
	
	public GameObject sceneController;

	// Use this for initialization
	void Start () {
		renderer.enabled = false;
	}

	
	// Update is called once per frame
	void Update () {
		
		if (this.sceneController.GetComponent<sceneController>().dangerScreen == true){
			renderer.enabled = true;
		}
		
		if (this.sceneController.GetComponent<sceneController>().dangerScreen == false){
			renderer.enabled = false;
		}

	}
}
