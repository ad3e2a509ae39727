/*
 * Watches one of five unit slots, picked by this object's name spFly1_test to spFly5_test. Each
 * frame it reads sp1 to sp5 from the shared cellButtonController on the "buttons" object. It
 * checks whether the matching unit still sits inside this object's BoxCollider. After 1.5 seconds
 * of the unit being missing or outside, reloadSpFly instantiates Prefabs/sp_flyN at that slot's
 * fixed pose and writes it back to the controller. Other slot watchers and sp_fly read from that
 * same controller.
 */
using UnityEngine;

public class sp_test : MonoBehaviour {
/// <summary>
/// Holds the last unit spawned by reloadSpFly.
/// </summary>
[HideInInspector]
public GameObject reloadSp;
public GameObject cellButtonController;
public bool sp_on_place;



public Transform sp1;
public Transform sp2;
public Transform sp3;
public Transform sp4;
public Transform sp5;

/// <summary>
/// Start overwrites this with 1.5, so any inspector value is lost.
/// </summary>
public float sp_timer = 1f;

	// Use this for initialization
	void Start () {
		this.cellButtonController = GameObject.Find("buttons");
		sp_on_place = true;
		sp_timer = 1.5f;
	}
	
	// Update is called once per frame
	void Update () {

			// These are re-read every frame so units spawned or destroyed elsewhere are seen. A
			// destroyed unit compares equal to null under Unity's overloaded ==, which sends it to
			// the null branch below.
			sp1 = this.cellButtonController.GetComponent<cellButtonController>().sp1;
			sp2 = this.cellButtonController.GetComponent<cellButtonController>().sp2;
			sp3 = this.cellButtonController.GetComponent<cellButtonController>().sp3;
			sp4 = this.cellButtonController.GetComponent<cellButtonController>().sp4;
			sp5 = this.cellButtonController.GetComponent<cellButtonController>().sp5;



			// An object with any other name never changes sp_on_place from true, so its timer
			// never runs.
			if(gameObject.name == "spFly1_test"){
				if(sp1 != null){
					// Bounds is the world-space axis-aligned box of the collider, and only the
					// unit's pivot position is tested.
					sp_on_place = GetComponent<BoxCollider>().bounds.Contains(sp1.transform.position);
				} // if(sp1 != null)
				
				if(sp1 == null){
					sp_on_place = false;
				} // if(sp1 == null)
				
			} // if(gameObject.name == "spFly1_test")


			if(gameObject.name == "spFly2_test"){
				if(sp2 != null){
					sp_on_place = GetComponent<BoxCollider>().bounds.Contains(sp2.transform.position);
				} // if(sp2 != null)
				
				if(sp2 == null){
					sp_on_place = false;
				} // if(sp2 == null)
				
			} // if(gameObject.name == "spFly2_test")


			if(gameObject.name == "spFly3_test"){
				if(sp3 != null){
					sp_on_place = GetComponent<BoxCollider>().bounds.Contains(sp3.transform.position);
				} // if(sp3 != null)
				
				if(sp3 == null){
					sp_on_place = false;
				} // if(sp3 == null)
				
			} // if(gameObject.name == "spFly3_test")

		if(gameObject.name == "spFly4_test"){
			if(sp4 != null){
				sp_on_place = GetComponent<BoxCollider>().bounds.Contains(sp4.transform.position);
			} // if(sp4 != null)
			
			if(sp4 == null){
				sp_on_place = false;
			} // if(sp4 == null)
			
		} // if(gameObject.name == "spFly4_test")

		if(gameObject.name == "spFly5_test"){
			if(sp5 != null){
				sp_on_place = GetComponent<BoxCollider>().bounds.Contains(sp5.transform.position);
			} // if(sp5 != null)
			
			if(sp5 == null){
				sp_on_place = false;
			} // if(sp5 == null)
			
		} // if(gameObject.name == "spFly5_test")





		// The countdown is cumulative over consecutive frames out of place. For example, at 60 fps
		// about 90 such frames reach zero and trigger a respawn.
		if(sp_on_place == false){

			sp_timer -= Time.deltaTime;
			if(sp_timer <=0)
			{
				reloadSpFly();
			}
		}



		if(sp_on_place == true){

			// A single frame in place resets the full 1.5 seconds.
			sp_timer = 1.5f;
		}

	} //  void Update () 




	/// <summary>
	/// Each branch needs both its name and sp_on_place == false. Because each branch sets
	/// sp_on_place to true, at most one branch runs per call. sp_timer is left at or below zero
	/// here and returns to 1.5 only on a frame when the bounds check passes.
	/// </summary>
	void reloadSpFly(){



		if(sp_on_place == false && gameObject.name == "spFly1_test"){
		
				reloadSp = Instantiate(Resources.Load("Prefabs/sp_fly1"), 
				                       new Vector3(0.0007969737f,1.340022f, 0.6879687f), 
				                       Quaternion.Euler(90, 0, 0)) as GameObject;
				
				
				// Instantiate adds "(Clone)" to names, so it is renamed. sp_fly compares
				// pushObj.name with its own name.
				reloadSp.name = "sp_fly1";			
				sp_on_place = true;
				
				sp1 = reloadSp.transform;
				// Writing back to the controller lets next frame's read find the new unit. It also
				// lets other scripts using the controller's sp1 target it.
				this.cellButtonController.GetComponent<cellButtonController>().sp1=sp1;
				
		} // if(sp_on_place == false && gameObject.name == "spFly1_test")




		
		if(sp_on_place == false && gameObject.name == "spFly2_test"){
			
			
			
			
			
			reloadSp = Instantiate(Resources.Load("Prefabs/sp_fly2"), 
			                       new Vector3(1.291298f,0.3385593f, 0.6879687f), 
			                       Quaternion.Euler(12.15596f,270.3853f,270.169f)) as GameObject;
			
			
			
			
			
			
			reloadSp.name = "sp_fly2";			
			sp_on_place = true;
			
			sp2 = reloadSp.transform;
			// Same write-back as slot 1, for the second slot.
			this.cellButtonController.GetComponent<cellButtonController>().sp2=sp2;
			

		} // if(sp_on_place == false && gameObject.name == "spFly2_test")


		
		if(sp_on_place == false && gameObject.name == "spFly3_test"){
			
			
			
			
			
			reloadSp = Instantiate(Resources.Load("Prefabs/sp_fly3"), 
			                       new Vector3(0.8162387f,-1.135006f, 0.6876097f), 
			                       Quaternion.Euler(312.6522f,294.8061f,230.2077f)) as GameObject;
			
			
			
			
			
			
			reloadSp.name = "sp_fly3";			
			sp_on_place = true;
			
			sp3 = reloadSp.transform;
			this.cellButtonController.GetComponent<cellButtonController>().sp3=sp3;
		
			
		} // if(sp_on_place == false && gameObject.name == "spFly3_test")


		
		if(sp_on_place == false && gameObject.name == "spFly4_test"){
			
			
			
			
			
			reloadSp = Instantiate(Resources.Load("Prefabs/sp_fly4"), 
			                       new Vector3(-0.656759f,-1.220012f, 0.6876097f), 
			                       Quaternion.Euler(298.782f,90.55955f,89.87841f)) as GameObject;
			
			
			
			
			
			
			reloadSp.name = "sp_fly4";			
			sp_on_place = true;
			
			sp4 = reloadSp.transform;
			this.cellButtonController.GetComponent<cellButtonController>().sp4=sp4;
			
		
			
		} // if(sp_on_place == false && gameObject.name == "spFly4_test")




		if(sp_on_place == false && gameObject.name == "spFly5_test"){
			
			
			
			
			
			reloadSp = Instantiate(Resources.Load("Prefabs/sp_fly5"), 
			                       new Vector3(-1.362661f,0.2783549f, 0.691884f), 
			                       Quaternion.Euler(16.84001f,93.12115f,91.78806f)) as GameObject;
			
			
			
			
			
			
			reloadSp.name = "sp_fly5";			
			sp_on_place = true;
			
			sp5 = reloadSp.transform;
			// Same write-back as slot 1, for the fifth slot.
			this.cellButtonController.GetComponent<cellButtonController>().sp5=sp5;
		

			
		} // if(sp_on_place == false && gameObject.name == "spFly5_test")


	} //void reloadSpFly()




} // public class sp_test : MonoBehaviour 
