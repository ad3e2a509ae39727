using UnityEngine;
using System.Collections;

/// <summary>
/// Removes the cloud 1.2 seconds after it appears.
/// </summary>
public class type4_mover_destroy_cloud : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(destroy (1.2f));
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	IEnumerator destroy(float seconds) {
		
		// The wait is fixed; the argument is not read.
		yield return new WaitForSeconds(1.2f);
		///для анимации
		Destroy(gameObject); 
		
	} // IEnumerator destroy
}
