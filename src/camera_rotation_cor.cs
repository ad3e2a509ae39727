/*
 * Each frame, clamps the object's position to a box, x from -0.4 to 1.2 and y from 0.2 to 0.6,
 * leaving z free; physics rotation is frozen at start.
 */
using UnityEngine;

public class camera_rotation_cor : MonoBehaviour {

	public Transform camera_target;

	// Use this for initialization
	void Start () {
		// Needs a Rigidbody on the object; collisions can then move it but not turn it.
		rigidbody.freezeRotation = true;
	}
	
	// Update is called once per frame
	void Update () {
	  // An x of 1.5 becomes 1.2, with y and z kept.
	  if(gameObject.transform.position.x > 1.2f){
        gameObject.transform.position = new Vector3(1.2f, transform.position.y, transform.position.z);
      }

      if(gameObject.transform.position.x < -0.4f){
        gameObject.transform.position = new Vector3(-0.4f, transform.position.y, transform.position.z);
      }

      // Y is checked after x, so overshooting a corner corrects both axes in the same frame.
      if(gameObject.transform.position.y > 0.6f){
      	gameObject.transform.position = new Vector3(transform.position.x, 0.6f, transform.position.z);
      }

      if(gameObject.transform.position.y < 0.2f){
      	gameObject.transform.position = new Vector3(transform.position.x, 0.2f, transform.position.z);
      }
	}
}
