/*
 * Keeps a microrobot turned toward the scene object named centerTarget and pinned at depth 0.7
 * every frame. Start also finds the target UI objects by name and rolls speed from 3 to 7, since
 * the integer overload of Random.Range excludes 8.
 */
using UnityEngine;

public class microrobot_stop : MonoBehaviour {
	
	public Transform target;
	
	private Color initialColor;
	
	public int speed;
	private RaycastHit hit;
	
	public Vector3 microrobots_target;
	public Vector3 microrobots_target2;
	
	public GameObject target_ui;
	public GameObject target_ui_lock;
	private bool explode;
	
	// Use this for initialization
	void Start () {
		target_ui = GameObject.Find("target_ui");
		target_ui_lock = GameObject.Find("target_ui_lock");
		target = GameObject.Find("centerTarget").transform;
		speed = Random.Range(3,8);
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(target);
		transform.position = new Vector3(transform.position.x, transform.position.y, 0.7f);
	}

}
