/*
 * Shifts its object 0.75 along local x once, then each frame turns it toward the main camera and
 * rolls it 90 degrees.
 */
using UnityEngine;

public class microrobot_alphaPlaneLookAt : MonoBehaviour {
	
	void Start () {
				
		transform.localPosition = new Vector3(transform.localPosition.x + 0.75f, transform.localPosition.y, transform.localPosition.z);
	}
	
	void Update () {
        gameObject.transform.LookAt(Camera.main.transform, Vector3.forward);
        transform.rotation *= Quaternion.Euler(0, 0, 90);
	}
}
