/*
 * Runs the center button's recharge, its press, and the texture-offset animations and sounds
 * around both. A countdown runs while the button is inactive. In its last second a power-on
 * animation starts: coroutines step the material offset through 0.2, 0.4 and 0.6, then Update
 * slides it to 0.8. A press while active plays the blast animation and restarts the countdown. A
 * second later the offset slides back to 0.4 and then flickers to 0 twice.
 */
using UnityEngine;
using System.Collections;

public class cellCenter : MonoBehaviour {
	
	/// <summary>
	/// Seconds left until the button becomes active again.
	/// </summary>
	public float reActivateCenterButtonTimer = 20f;
	/// <summary>
	/// Full recharge time restored on each press.
	/// </summary>
	public float timer = 20f;
	/// <summary>
	/// Current texture offset during the sliding parts of both animations.
	/// </summary>
	private float x = 0.6f;
	
	public GameObject center_blastSp;
	public bool centerButtonIsActive;
	public bool centerButtonOnPower;
	
	public bool OnOfset02, OnOfset04, OnOfset06, OffOfset06;
	
	public AudioClip[] sounds;
	
	public GameObject sceneController;
	public GameObject[] errorClickSprites;
	
	int loop = 1;
	
	void Start () {
		// The first countdown uses timer before it is replaced, 20 unless set in the Inspector;
		// later presses use 5 plus the stored lastLevelPlayed value, e.g. 8 seconds for a stored
		// 3.
		reActivateCenterButtonTimer = timer;

		sceneController = GameObject.Find ("sceneController");

		timer = 5 + PlayerPrefs.GetInt ("lastLevelPlayed");
	}
	
	void Update () {
		if(centerButtonIsActive == false)
		{
			reActivateCenterButtonTimer -= Time.deltaTime;
			if(reActivateCenterButtonTimer <= 0)
			{
				centerButtonIsActive = true;
			}
		}
		
		// centerButtonOnPower stays true past this window until the next press; OnOfset02 keeps
		// the power-on sequence from restarting each frame.
		if(reActivateCenterButtonTimer < 1f && reActivateCenterButtonTimer > 0)
		{
			centerButtonOnPower  = true;
		}
		
		// animation ON
		
		if(centerButtonOnPower == true && OnOfset02 == false)
		{
			AudioSource.PlayClipAtPoint(sounds[4],transform.position, 0.1f); //[4] - sound button of power is on
			
			renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.2f, 0));
			
			OnOfset02 = true;
			StartCoroutine(OnOfset04TImer(0.1f));
		}	
		if(OnOfset04 == true && OnOfset06 == true)
		{
			// Slides at 2 units per second, so 0.6 to 0.8 takes about 0.1 s, then clamps at 0.8.
			x += Time.deltaTime * 2;
			renderer.material.SetTextureOffset ("_MainTex", new Vector2(x, 0));
			
			if(x >= 0.8f)
			{
				OnOfset04 = false;
				OnOfset06 = false;
				renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.8f, 0));
			}
		}
		
		// animation OFF
		
		if(OffOfset06 == true)
		{
			renderer.material.SetTextureOffset ("_MainTex", new Vector2(x, 0));
			// Slides down at 1 unit per second, so 0.8 to 0.4 takes about 0.4 s.
			x -= Time.deltaTime;
			
			if(x <= 0.4f)
			{
				OffOfset06 = false;
				renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.4f, 0));
				StartCoroutine(OffOfset02TImer(0.1f));
			}
			
		}
	}
	
	void OnMouseDown () {
		if(Input.GetMouseButton(0) && centerButtonIsActive == true && !this.sceneController.GetComponent<sceneController>().gamePause)
		{
			Debug.Log("center reported");
			center_blastSp.GetComponent<Animation>().Play();

			reActivateCenterButtonTimer = timer;
			
			// Resetting these flags lets the power-on sequence play again on the next recharge.
			centerButtonOnPower = false;
			centerButtonIsActive = false;
			
			StartCoroutine(OffOfset04TImer(1f));
			
			// center button animation
			OnOfset02 = false;
			OnOfset04 = false;
			OnOfset06 = false;
			loop = 1;
			
			AudioSource.PlayClipAtPoint(sounds[0],transform.position, 1f); // [0] - blowing sound
			
			StartCoroutine(soundCellFieldOff1(0.6f));
			StartCoroutine(soundCellFieldOff2(1f));
		}
	}
	
	private IEnumerator OnOfset04TImer(float seconds)
	{
		yield return new WaitForSeconds(0.1f);
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.4f, 0));
		
		OnOfset04 = true;
		StartCoroutine(OnOfset06TImer(0.1f));
	}
	private IEnumerator OnOfset06TImer(float seconds)
	{
		yield return new WaitForSeconds(0.1f);
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.4f, 0));
		
		StartCoroutine(OnOfset08TImer(0.1f));
	}
	
	private IEnumerator OnOfset08TImer(float seconds)
	{
		yield return new WaitForSeconds(0.1f);
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.6f, 0));
		x = 0.6f;
		
		OnOfset06 = true;
	}
	
	private IEnumerator OffOfset04TImer(float seconds)
	{
		yield return new WaitForSeconds(1);
		x = 0.8f;
		
		OffOfset06 = true;
	}
	
	private IEnumerator OffOfset02TImer(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.2f, 0));
		StartCoroutine(OffOfset0TImer(0.1f));
	}
	
	private IEnumerator OffOfset0TImer(float seconds)
	{
		yield return new WaitForSeconds(0.1f);
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(0f, 0));
		// loop is 1 after a press: going to 0 schedules another flicker after 0.1 to 0.3 s, going
		// to -1 stops, giving two flickers.
		loop--;
		if(loop >= 0)
			StartCoroutine(OffOfset02TImer(Random.Range(0.1f, 0.3f)));
	}
	
	private IEnumerator soundCellFieldOff1(float seconds)
	{
		// Both sound coroutines wait a fixed second.
		yield return new WaitForSeconds(1);
		AudioSource.PlayClipAtPoint(sounds[3],transform.position,0.5f);
	}
	
	private IEnumerator soundCellFieldOff2(float seconds)
	{
		yield return new WaitForSeconds(1);
		AudioSource.PlayClipAtPoint(sounds[1],transform.position,1f);
		AudioSource.PlayClipAtPoint(sounds[2],transform.position,1f);
	}

}
