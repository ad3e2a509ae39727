using UnityEngine;
using System.Collections;

/// <summary>
/// Removes the sparks sprite one second after it appears.
/// </summary>
public class sprite_sparks1_remover : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (removeSprite (1.0f));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//удаление взрыва
	IEnumerator removeSprite(float seconds) {
		
		// The wait is fixed at one second; the argument is ignored.
		yield return new WaitForSeconds(1f);
		///для анимации
		Destroy (this.gameObject); 
		
		
	} // IEnumerator removeSprite ()
}
