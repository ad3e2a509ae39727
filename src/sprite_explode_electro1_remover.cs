using UnityEngine;
using System.Collections;

/// <summary>
/// Plays one of six random explosion sounds and removes the effect after 1.2 seconds.
/// </summary>
public class sprite_explode_electro1_remover : MonoBehaviour {


public AudioClip explodeSound;

	// Use this for initialization
	void Start () {
		StartCoroutine (remove (1.2f));


		int rand;
		// Random.Range(0, 6) gives 0 to 5, so explope1_MicrobSounds needs six clips.
		rand = Random.Range (0, 6);
		
		
		this.explodeSound = GameObject.Find ("sceneController").GetComponent<sceneController>().explope1_MicrobSounds[rand];


		AudioSource.PlayClipAtPoint(this.explodeSound, this.transform.position, 0.5f);
	} // Start ()
	
	// Update is called once per frame
	void Update () {
	
	} // Update ()



	//удаление взрыва
	IEnumerator remove(float seconds) {
		
		// The wait is fixed at 1.2 seconds; the seconds argument is not read.
		yield return new WaitForSeconds(1.2f);
		Destroy (this.gameObject); 
		
	} // IEnumerator remove ()

} // public class sprite_explode_electro1_remover : MonoBehaviour 
