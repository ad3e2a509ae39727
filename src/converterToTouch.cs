/*
 * Turns touch input into mouse-style messages. Each frame, every touch that begins or ends is
 * ray-cast from the main camera, and the GameObject whose collider it hits receives OnMouseDown or
 * OnMouseExit.
 */
using UnityEngine;

public class converterToTouch : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		RaycastHit hit;
		hit = new RaycastHit();
		
		for (int i = 0; i < Input.touchCount; ++i) {
			
			if (Input.GetTouch(i).phase.Equals(TouchPhase.Began)) {
				
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
				
				if (Physics.Raycast(ray, out hit)) {
					hit.transform.gameObject.SendMessage("OnMouseDown");
				}
			}
			
			// A lifted finger sends OnMouseExit, not OnMouseUp, so receivers treat a release as
			// the pointer leaving.
			if (Input.GetTouch(i).phase.Equals(TouchPhase.Ended)) {
				
				
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
				
				if (Physics.Raycast(ray, out hit)) {
					
					hit.transform.gameObject.SendMessage("OnMouseExit");
				}
			}   
		}
		
	}
}
