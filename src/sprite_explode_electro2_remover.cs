using UnityEngine;
using System.Collections;

/// <summary>
/// Picks one of three sounds, plays it 0.7 seconds in and removes the effect at 1.5 seconds.
/// </summary>
public class sprite_explode_electro2_remover : MonoBehaviour {

	// Use this for initialization
	void Start () {
	

		int rand;
		// Random.Range(0, 3) gives 0 to 2, so explope2_MicrobSounds needs three clips.
		rand = Random.Range (0, 3);
	
		this.explodeSound = GameObject.Find ("sceneController").GetComponent<sceneController>().explope2_MicrobSounds[rand];


	

		StartCoroutine (this.startPlaySound(0.7f));

		

		StartCoroutine (remove (1.5f));
	}

	public AudioClip explodeSound;
	
	// Update is called once per frame
	void Update () {
	
	}

	//удаление взрыва
	IEnumerator remove(float seconds) {
		
		// The fixed 1.5 seconds ignore the argument and must stay above the 0.7 second sound
		// delay.
		yield return new WaitForSeconds(1.5f);
		///для анимации
		Destroy (this.gameObject); 
		
		
	} // IEnumerator remove ()


	IEnumerator startPlaySound(float seconds) {
		
		yield return new WaitForSeconds(0.7f);
		///для анимации
		AudioSource.PlayClipAtPoint(this.explodeSound, this.transform.position, 0.5f);
		
		
	} // IEnumerator startPlaySound ()


} // public class sprite_explode_electro2_remover : MonoBehaviour 
