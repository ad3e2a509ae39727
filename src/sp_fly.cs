/*
 * Drives one flying unit each frame. While color_change is set, it copies a colour name from the
 * "buttons" object's cellButtonController and tints its material. It turns to face centerTarget
 * and is held at a fixed z. When attack is set, it moves toward target_to_attack and pins the
 * scene controller's shared target_ui_lock marker to that target. changeTarget steps 0→1→2 as a
 * target is gained and then lost, so the controller's pushObj is cleared once. The object destroys
 * itself 10 units from the buttons object, or 3 seconds after timerToDestroy is set.
 */
using UnityEngine;

public class sp_fly : MonoBehaviour {

public Transform sp_target;
public GameObject cellButtonController;
public GameObject sceneCtrl;


public  string sp_fly_color;

	public bool color_change = true;    
	public bool targetChange;

	public int changeTarget;


	public float distanceToCell;

	public Transform target_to_attack;

	// Use this for initialization
	void Start () {
	
		sceneCtrl = GameObject.Find ("sceneController");

	
		// Layer 2 is Unity's built-in Ignore Raycast layer. This call changes global physics
		// settings, not just this object's.
		Physics.IgnoreLayerCollision(2, 2, true);

		target_ui_lock = sceneCtrl.GetComponent<sceneController>().target_ui_lock;

		targetChange = true;
				changeTarget = 0;

		ui_loader = true;
			
		sp_target = GameObject.Find ("centerTarget").transform;

		this.cellButtonController = GameObject.Find("buttons");
	}

	public bool attack;
	public GameObject target_ui_lock;

	public bool ui_loader;

	// Update is called once per frame
	void Update () {
	

		if(this.color_change){

		// Clearing color_change freezes the last copied name. A name matching none of the five
		// checks below leaves the material colour unchanged.
		this.sp_fly_color = this.cellButtonController.GetComponent<cellButtonController>().sp_fly_color;
					}

		if(this.sp_fly_color == "green") 	{
		gameObject.renderer.material.color = new Color(0.44f,0.78f,0.25f);
		}

		if(this.sp_fly_color == "red") 	{
		gameObject.renderer.material.color = Color.red;
		}

		if(this.sp_fly_color == "orange") 	{
		gameObject.renderer.material.color = new Color(0.92f,0.78f,0.0f);
		}

		if(this.sp_fly_color == "blue") 	{
		gameObject.renderer.material.color = new Color(0.0f,0.72f,1.0f );
		}


		if(this.sp_fly_color == "darkblue") 	{
		gameObject.renderer.material.color = new Color(0.58f,0.4f,0.8f );
		}


		transform.LookAt (sp_target);
		// The z here equals the spawn depth sp_test uses for sp_fly1 and sp_fly2, keeping the unit
		// on that plane after LookAt tilts it.
		transform.position =  new Vector3(transform.position.x,transform.position.y,0.6879687f);


		// This is re-read every frame, so a marker replaced on the scene controller is picked up.
		target_ui_lock = sceneCtrl.GetComponent<sceneController>().target_ui_lock;

		if(this.attack){
		//дрон атакует микроба					
			if(this.target_to_attack != null && sceneCtrl.GetComponent<sceneController>().gamePause == false && target_ui_lock != null ){

				target_ui_lock.transform.position = this.target_to_attack.transform.position;
				target_ui_lock.transform.parent = this.target_to_attack.transform;

				// The step is 0.2 units per frame and never overshoots, so speed depends on frame
				// rate: at 60 fps that is 12 units per second.
				this.transform.position = Vector3.MoveTowards(
						this.transform.position, 
						this.target_to_attack.transform.position,
						0.2f );


			} // if(this.target_to_attack != null)



			// With no target, the shared marker is parked at (22,0,0) instead of being hidden.
			if(this.target_to_attack == null && target_ui_lock != null ){
			target_ui_lock.transform.position = new Vector3(22,0,0);

			}


			// playSound starts true and is cleared after one clip, so each unit plays a shot once.
			// Random.Range(0, 4) on ints returns 0 to 3, so spFlyShotSounds needs at least four
			// clips.
			if(this.playSound){

				this.spFlyShotSound = GameObject.Find ("sceneController").GetComponent<sceneController>().spFlyShotSounds[Random.Range (0, 4)];
				AudioSource.PlayClipAtPoint(this.spFlyShotSound, this.transform.position, 0.5f);
				this.playSound=false;

			}

		} // if(this.attack == true)


		// State 1 records that a target existed. Without it, a unit that never had a target could
		// not clear pushObj.
		if(this.target_to_attack != null && this.changeTarget == 0){
			this.changeTarget=1;
		} // if(this.target_to_attack != null)


		if(this.target_to_attack == null ){
			
			
			if(this.changeTarget==1){
				this.changeTarget=2;
			} // if(this.changeTarget==1)

				if(this.cellButtonController.GetComponent<cellButtonController>().pushObj != null && 
				   	this.cellButtonController.GetComponent<cellButtonController>().pushObj.name == gameObject.name 
				  	 )
				{
					// pushObj is cleared only when it names this object and a target was gained
					// and then lost. changeTarget is then reset to 0 for the next target.
					if(this.changeTarget==2){
						this.cellButtonController.GetComponent<cellButtonController>().pushObj = null;
						this.changeTarget = 0;
					} // if(this.changeTarget==2)
				} // if(this.cellButtonController.GetComponent<cellButtonController>().pushObj != null && this.cellButtonController.GetComponent<cellButtonController>().pushObj.name == gameObject.name 

			
		} // if(this.target_to_attack == null ){

		
		this.distanceToCell = Vector3.Distance(this.cellButtonController.transform.position, transform.position);
		if(this.distanceToCell >= 10.0f){
			Destroy(gameObject);
		} // if(this.distanceToCell >= 10.0f)


		//таймер на удаление спфлая, сделан 9.12.2016 для спфлая-ловушки (не удалял ее если она промахнутся и убежала)
		if(this.timerToDestroy){

			// timerDswitcher is never set back to true, so the 3-second deadline is fixed on the
			// first frame timerToDestroy is seen. For example, if that frame is at Time.time 12,
			// the unit is destroyed on the first frame at or after 15.
			if(timerDswitcher){
				timerD = Time.time + 3;
			} // if(timerDswitcher)
			timerDswitcher = false;

			
			if(timerD <= Time.time)
			{
				Destroy(gameObject);
			}
			
			
		} // if(this.timerToDestroy)

	} // Update()

public bool timerToDestroy;
private float timerD;
private bool playSound = true;
	private bool timerDswitcher = true;
public AudioClip spFlyShotSound;
}
