/*
 * One coloured cell button. Each frame it moves the scene controller's button object for its
 * current colour onto its own position, so the colours dealt by randomizeButtons appear where they
 * were dealt. A click on a button whose colour matches sp_fly_color picks the target and starts a
 * shot. A wrong colour locks every cell button for two seconds through the shared
 * errorClickCellButton flag and shows error sprites and sounds.
 */
using UnityEngine;
using System.Collections;

public class cellButtonsData : MonoBehaviour {
	
	/// <summary>
	/// One-based position that cellButtonController.Awake uses to order the buttons.
	/// </summary>
	public int buttonN;
	
	/// <summary>
	/// Written by randomizeButtons; an empty string matches none of the checks in Update, so no
	/// button object is moved.
	/// </summary>
	public string buttonColor;
	
	public GameObject cellButtonController;
	
	public Transform hold_target;

	public GameObject cellCenter;
	
	public GameObject sceneController;
	sceneController sceneControllerScript;
	
	/// <summary>
	/// Per-button cooldown, false for one second after a correct click.
	/// </summary>
	public bool button_active = true;
	
	// Use this for initialization
	void Start () {
		cellCenter = GameObject.Find("center");
		sceneController = GameObject.Find("sceneController");
		sceneControllerScript = sceneController.GetComponent<sceneController> ();
	}
	
	// Update is called once per frame
	void Update () {
		if(this.buttonColor == "green")
			sceneControllerScript.greenButton.transform.position = gameObject.transform.position;
		
		if(this.buttonColor == "red")
			sceneControllerScript.redButton.transform.position = gameObject.transform.position;
		
		if(this.buttonColor == "orange")
			sceneControllerScript.orangeButton.transform.position = gameObject.transform.position;
		
		if(this.buttonColor == "blue")
			sceneControllerScript.blueButton.transform.position = gameObject.transform.position;

		
		if(this.buttonColor == "darkblue")
			sceneControllerScript.dblueButton.transform.position = gameObject.transform.position;
	}	
	
	void OnMouseDown()
	{	

		// Only the left mouse button counts; the cooldown and the pause flag also gate the click.
		if(Input.GetMouseButton(0) && button_active == true && !this.sceneController.GetComponent<sceneController>().gamePause)
		{			
			// Read before the increment: clicks at i 1 to 3 aim at target[i] and a click at 4 aims
			// at target[0], matching the t = i - 1 the controller computes after the increment.
			int i = cellButtonController.GetComponent<cellButtonController>().i;
			if(buttonColor == cellButtonController.GetComponent<cellButtonController>().sp_fly_color && this.sceneController.GetComponent<sceneController>().errorClickCellButton == false)
			{
				if(i <= 3)
				{
					// hold_target is set on the controller found by the name "buttons", while fire
					// and i go through the cellButtonController field.
					GameObject.Find("buttons").GetComponent<cellButtonController>().hold_target = GameObject.Find("buttons").GetComponent<cellButtonController>().target[i];
					cellButtonController.GetComponent<cellButtonController>().fire = true;
					cellButtonController.GetComponent<cellButtonController>().i += 1;
					Debug.Log("shoot");
					button_active = false;
					
					StartCoroutine(re_activate_button(1f));
				}
				
				if(i > 3)
				{
					GameObject.Find("buttons").GetComponent<cellButtonController>().hold_target = GameObject.Find("buttons").GetComponent<cellButtonController>().target[0];
					cellButtonController.GetComponent<cellButtonController>().fire = true;
					cellButtonController.GetComponent<cellButtonController>().i += 1;
					Debug.Log("shoot");
					button_active = false;
					
					StartCoroutine(re_activate_button(1f));
				}
			}
			// Both branches compare against the same unchanged sp_fly_color, so at most one runs
			// per click.
			if(buttonColor != cellButtonController.GetComponent<cellButtonController>().sp_fly_color && this.sceneController.GetComponent<sceneController>().errorClickCellButton == false)
			{
				// The flag lives on the scene controller, so it blocks every cell button, not only
				// this one, until reActivateCellButtons clears it.
				this.sceneController.GetComponent<sceneController>().errorClickCellButton = true;

				StartCoroutine(reActivateCellButtons(2f));			
				StartCoroutine(reActivateCellButtonsSound(1.8f));	
				
				cellCenter.audio.PlayOneShot(cellCenter.GetComponent<cellCenter>().sounds[6], 0.5F); // 6 wrong button

				// Shows all five error sprites and starts their animators; reActivateCellButtons
				// hides them again.
				cellCenter.GetComponent<cellCenter>().errorClickSprites[0].renderer.enabled = true;
				cellCenter.GetComponent<cellCenter>().errorClickSprites[0].GetComponent<Animator>().enabled = true;
				cellCenter.GetComponent<cellCenter>().errorClickSprites[1].renderer.enabled = true;
				cellCenter.GetComponent<cellCenter>().errorClickSprites[1].GetComponent<Animator>().enabled = true;
				cellCenter.GetComponent<cellCenter>().errorClickSprites[2].renderer.enabled = true;
				cellCenter.GetComponent<cellCenter>().errorClickSprites[2].GetComponent<Animator>().enabled = true;
				cellCenter.GetComponent<cellCenter>().errorClickSprites[3].renderer.enabled = true;
				cellCenter.GetComponent<cellCenter>().errorClickSprites[3].GetComponent<Animator>().enabled = true;
				cellCenter.GetComponent<cellCenter>().errorClickSprites[4].renderer.enabled = true;
				cellCenter.GetComponent<cellCenter>().errorClickSprites[4].GetComponent<Animator>().enabled = true;
			}
		}
	}
	
	private IEnumerator re_activate_button(float seconds)
	{
		// Waits a fixed second.
		yield return new WaitForSeconds(1f);
		
		button_active = true;
	}
	
	private IEnumerator reActivateCellButtonsSound(float seconds)
	{
		// Plays sounds[5] 0.2 seconds before the two-second lock ends.
		yield return new WaitForSeconds(1.8f);
		
		cellCenter.audio.PlayOneShot(cellCenter.GetComponent<cellCenter>().sounds[5], 0.8F);
	}

	private IEnumerator reActivateCellButtons(float seconds)
	{
		yield return new WaitForSeconds(2f);
		// Lifts the shared lock first, then stops each sprite's animator and hides it.
		this.sceneController.GetComponent<sceneController>().errorClickCellButton = false;

		cellCenter.GetComponent<cellCenter>().errorClickSprites[0].GetComponent<Animator>().enabled = false;
		cellCenter.GetComponent<cellCenter>().errorClickSprites[0].renderer.enabled = false;
		cellCenter.GetComponent<cellCenter>().errorClickSprites[1].GetComponent<Animator>().enabled = false;
		cellCenter.GetComponent<cellCenter>().errorClickSprites[1].renderer.enabled = false;
		cellCenter.GetComponent<cellCenter>().errorClickSprites[2].GetComponent<Animator>().enabled = false;
		cellCenter.GetComponent<cellCenter>().errorClickSprites[2].renderer.enabled = false;
		cellCenter.GetComponent<cellCenter>().errorClickSprites[3].GetComponent<Animator>().enabled = false;
		cellCenter.GetComponent<cellCenter>().errorClickSprites[3].renderer.enabled = false;
		cellCenter.GetComponent<cellCenter>().errorClickSprites[4].GetComponent<Animator>().enabled = false;
		cellCenter.GetComponent<cellCenter>().errorClickSprites[4].renderer.enabled = false;		
	}
}
