/*
 * Shows the wave splash with the current lastLevelPlayed number and plays its entry animation. Two
 * coroutines then play the exit animation after 2.1 seconds and hide both objects after 2.5
 * seconds. Update keeps the number in step with the controller until then.
 */
using UnityEngine;
using System.Collections;

public class Ui_waweSplashCtrl : MonoBehaviour {
	public GameObject waweSplashImage_ru;
	public GameObject waweN;
	public GameObject sceneCtrl;
	// Use this for initialization
	void Start () {
		animation.Stop();
		waweSplashImage_ru.renderer.enabled = true;
		waweN.GetComponent<TextMesh>().text = "" + sceneCtrl.GetComponent<sceneController>().lastLevelPlayed;
		waweN.renderer.enabled = true;
		animation.Play("Ui_wawe_splash_in");
		// Both delays are counted from Start, so the exit animation gets 0.4 seconds before both
		// objects are hidden.
		StartCoroutine(waweSplashOutAnim(2.1f));
		StartCoroutine(waweSplashVisible(2.5f));
	}
	
	// Update is called once per frame
	void Update () {
		waweN.GetComponent<TextMesh>().text = "" + sceneCtrl.GetComponent<sceneController>().lastLevelPlayed;
	}
	IEnumerator waweSplashOutAnim(float seconds){
		yield return new WaitForSeconds(2.1f);
		animation.Play("Ui_wawe_splash_out");
	}
	IEnumerator waweSplashVisible(float seconds){
		yield return new WaitForSeconds(2.5f);
		waweSplashImage_ru.renderer.enabled = false;
		waweN.renderer.enabled = false;
		animation.Stop ();
	}
}
