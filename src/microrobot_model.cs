/*
 * Sets this model's Animator playback speed once in Start from the speed of the microrobot
 * component on mover, with a random value in a fixed range for each speed. Higher speed values
 * give slower playback: speed 3 plays at 1.8 to 2.2 and speed 8 at 0.3 to 0.5. Values outside 3 to
 * 8 leave the Animator speed unchanged.
 */
using UnityEngine;

public class microrobot_model : MonoBehaviour {
	
	public GameObject mover;
	[HideInInspector] public int speed;
	
	public int microrobotType;

	// Use this for initialization
	void Start () {
		speed = mover.GetComponent<microrobot>().speed;
		
		if(speed == 3) {
			this.gameObject.GetComponent<Animator>().speed = Random.Range(1.8f, 2.2f);
		}
		if(speed == 4) {
			this.gameObject.GetComponent<Animator>().speed = Random.Range(1.5f, 1.6f);
		}
		if(speed == 5) {
			this.gameObject.GetComponent<Animator>().speed = Random.Range(1.2f, 1.4f);
		}
		if(speed == 6) {
			this.gameObject.GetComponent<Animator>().speed = Random.Range(0.8f, 1.1f);
		}
		if(speed == 7) {
			this.gameObject.GetComponent<Animator>().speed = Random.Range(0.5f, 0.7f);
		}
		if(speed == 8) {
			this.gameObject.GetComponent<Animator>().speed = Random.Range(0.3f, 0.5f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
