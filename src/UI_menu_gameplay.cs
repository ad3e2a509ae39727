/*
 * Clicking this object opens the in-game menu. It stops time, sets the pause and menu flags on the
 * scene controller, shows one random background over a black backdrop, and makes menu items 0 to 3
 * visible and clickable. Hovering toggles menu[5] on and off.
 */
using UnityEngine;

public class UI_menu_gameplay : MonoBehaviour {

	public GameObject[] menu;
	public GameObject[] bg;
	
	public GameObject bg_black;
	
	public GameObject sceneController;
	
	public int randomBgIndex;
	
	// Use this for initialization
	void Start () {
		// The lookup by name replaces any reference assigned in the inspector.
		this.sceneController = GameObject.Find("sceneController");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseDown(){
		if (Input.GetMouseButton(0)){
			Debug.Log("menu");
			Time.timeScale = 0;
			this.sceneController.GetComponent<sceneController>().gamePause = true;
			this.sceneController.GetComponent<sceneController>().menuIsOpen = true;
			// The integer Range excludes its upper bound, so the index is 0 to 4 and bg needs at
			// least five entries.
			randomBgIndex = Random.Range(0,5);
			bg[randomBgIndex].renderer.enabled = true;
			bg_black.renderer.enabled = true;
			menu[0].renderer.enabled = true;
			menu[0].collider.enabled = true;
			menu[1].renderer.enabled = true;
			menu[1].collider.enabled = true;
			menu[2].renderer.enabled = true;
			menu[2].collider.enabled = true;
			menu[3].renderer.enabled = true;
			menu[3].collider.enabled = true;
			menu[4].renderer.enabled = false;
			menu[4].collider.enabled = false;
			menu[5].renderer.enabled = false;
		}
	}
	
	void OnMouseEnter(){
		menu[5].renderer.enabled = true;
	}
	
	void OnMouseExit(){
		menu[5].renderer.enabled = false;
	}
}
