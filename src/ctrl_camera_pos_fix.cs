/*
 * Keeps this object inside a fixed box every frame: x clamped to 0 to 0.4, y to -18.5 to -17.5, z
 * pinned at -7.172844 and rotation reset to zero.
 */
using UnityEngine;

public class ctrl_camera_pos_fix : MonoBehaviour {
	public RaycastHit camera_hit;
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		// Each axis is clamped on its own, so (0.7, -20) becomes (0.4, -18.5).
		if(gameObject.transform.position.x > 0.4f)
		{
			gameObject.transform.position = new Vector3(0.4f, transform.position.y, transform.position.z);
		}
		
		if(gameObject.transform.position.x < 0f)
		{
			gameObject.transform.position = new Vector3(0f, transform.position.y, transform.position.z);
		}
		
		if(gameObject.transform.position.y < -18.5f)
		{
			gameObject.transform.position = new Vector3(transform.position.x, -18.5f, transform.position.z);
		}
		
		if(gameObject.transform.position.y > -17.5f)
		{
			gameObject.transform.position = new Vector3(transform.position.x, -17.5f, transform.position.z);
		}
		
		gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, -7.172844f);
		
		gameObject.transform.rotation = Quaternion.Euler(0,0,0);
	}
}
