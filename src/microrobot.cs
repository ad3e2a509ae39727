/*
 * Drives one enemy robot. Each frame it turns toward a central target and creeps toward it at a
 * fixed depth, while a forward raycast records aim points. Mouse events highlight the robot, store
 * it in a slot of the button controller's target array and move a shared reticle onto it.
 * Projectile hits count down its hit points, blasts kill it at once, and touching the outer body
 * starts a type-specific attack that drains the scene controller's health index. Type 4 stops near
 * the target, releases up to three child modules as independent robots, then destroys itself
 * through two chained timers.
 */
using UnityEngine;
using System.Collections;

public class microrobot : MonoBehaviour {

	public GameObject sceneController;
	public Transform target;
	
	public float distToTarget;
	/// <summary>
	/// Per-robot stopping radius, drawn once in Start from 4 to 4.5, so robots halt or shrink their
	/// collider at slightly different distances.
	/// </summary>
	private float distToTargetRandom;
	
	/// <summary>
	/// Colour saved on mouse enter and restored on mouse exit; a click overwrites it with green so
	/// the highlight stays after the pointer leaves.
	/// </summary>
	private Color initialColor;
	
	/// <summary>
	/// Divides movement rather than multiplying it, so a larger value means a slower robot.
	/// </summary>
	public int speed;
	public int microrobotType;
	
	/// <summary>
	/// Remaining projectile hits; Start sets 2 for type 3 and 1 for every other type.
	/// </summary>
	public int countOfHits4Destroy;
	
	/// <summary>
	/// For types 2 and 5, the seconds of contact with the outer body before the health drain
	/// begins; Start sets 3 for type 5 and 1.5 otherwise.
	/// </summary>
	public float attackCountdown;
	
	public GameObject model;
	public GameObject model4Mtl;
	
	private RaycastHit hit;
	
	/// <summary>
	/// Aim point just in front of where the forward ray meets the hidden slide body, or copied from
	/// a robot the ray hits.
	/// </summary>
	public Vector3 microrobots_target;
	public Vector3 microrobots_target2;
	
	public GameObject target_ui;
	public GameObject target_ui_lock;
	
	public GameObject sprite_explode1;
	public GameObject sprite_explode2;
	
	[HideInInspector]
	public GameObject sprite_sparks1;
	public GameObject sprite_plazma_ridlle;
	
	/// <summary>
	/// Keeps a death from being counted twice when several collisions arrive before Destroy takes
	/// effect.
	/// </summary>
	private bool explode;
	public bool isMove = true;
	
	/// <summary>
	/// Set once this robot has begun an attack; its death then removes one from the scene
	/// controller's dangerCount.
	/// </summary>
	public bool isAttack;
	
	public GameObject smouk_poison1;
	public GameObject smouk_poison2;
	
	// modul detected
	public GameObject modul1;
	public GameObject modul2;
	public GameObject modul3;
	
	/// <summary>
	/// Type 5 spawns its poison cloud only once; the flag is cleared after the first spawn.
	/// </summary>
	[HideInInspector]
	public bool type5AttackOn = true;
	/// <summary>
	/// Used by type 4 as a guard so that its self-destruct timer is started a single time.
	/// </summary>
	[HideInInspector]
	public bool type5MoverDestroy;
	
	[HideInInspector]
	public GameObject type4_mover_destroy_cloud;
	public Material type4destroyMtl;
	
	private BoxCollider mCol;

	/// <summary>
	/// Finds the scene controller and the centre target by object name, so both must exist in the
	/// scene. It then rolls the speed and stopping radius and sets the per-type countdown and hit
	/// count.
	/// </summary>
	void Start () {
		
		sceneController = GameObject.Find("sceneController");
		target_ui = sceneController.GetComponent<sceneController>().target_ui;
		target_ui_lock = sceneController.GetComponent<sceneController>().target_ui_lock;
			
		target = GameObject.Find("centerTarget").transform;
		
		if (microrobotType != 4) {
			// Random.Range with int arguments excludes the maximum, so speed is 3 to 7 here and 7
			// to 9 for type 4, which makes type 4 slower because speed divides movement.
			speed = Random.Range(3, 8);
		} else {
			speed = Random.Range(7, 10);
		}
		
		if (microrobotType != 5) {
			attackCountdown = 1.5f;
		} else {
			attackCountdown = 3.0f;
		}
		
		if (microrobotType != 3) {
			countOfHits4Destroy = 1;
		} else {
			countOfHits4Destroy = 2;
		}
		
		type5MoverDestroy = false;
		distToTargetRandom = Random.Range(4, 4.5f);
		
		mCol = gameObject.GetComponent<BoxCollider>();
	}
	
	void Update () {
		
		transform.LookAt(target);

		distToTarget = Vector3.Distance(gameObject.transform.position, target.position);
		
		// Outside the stopping radius the collider is stretched to 1.5 by 1.5 by 3, and once close
		// it shrinks to a unit cube; type 5 keeps its collider unchanged.
		if (microrobotType != 5) {
			if (distToTarget > distToTargetRandom) {
				mCol.size = new Vector3(1.5f, 1.5f, 3);
			} else {
				mCol.size = new Vector3(1f, 1f, 1);
			}
		}
		
		if (isMove) {
			// Moves 1/speed units per second along the facing; for example, speed 4 gives 0.25
			// units per second.
			transform.Translate(Vector3.forward * Time.deltaTime / speed);
		}
		
		// Pins depth to 0.7 after every move so robots stay on one plane even when LookAt and
		// Translate shift their z.
		transform.position = new Vector3(transform.position.x, transform.position.y, 0.7f);
		Vector3 fwd = transform.forward;
		
		// The ray has no length limit; hit is a field, so it keeps the last result when nothing is
		// struck.
		if (Physics.Raycast(transform.position, fwd, out hit)) {
			Debug.DrawRay(transform.position, fwd, Color.red);

			if (hit.collider.gameObject.name == "hidden_slide_corpus") {
				// Points a tenth of a unit and a full unit short of the surface, measured back
				// along the facing.
				microrobots_target = hit.point - transform.forward / 10;
				microrobots_target2 = hit.point - transform.forward;
			}
			
			if (hit.collider.gameObject.tag == "microrobots") {
			
				// Robots queued behind another robot take that robot's aim point rather than
				// computing their own.
				microrobots_target = hit.collider.gameObject.GetComponent<microrobot>().microrobots_target;
			}
		}
		
		// Refreshed every frame so the mouse and collision handlers use the controller's current
		// reticle objects.
		target_ui = sceneController.GetComponent<sceneController>().target_ui;
		target_ui_lock = sceneController.GetComponent<sceneController>().target_ui_lock;
		
		if (microrobotType == 4) {
		
			// Inside its radius a type 4 robot stops normal movement but still drifts at a quarter
			// of its usual rate. It also slows its animation and starts its self-destruct.
			if (distToTarget < distToTargetRandom) {
				
				isMove = false;
				
				model.GetComponent<Animator>().speed = 0.2f;
				transform.Translate(Vector3.forward * Time.deltaTime / (speed * 4));

				// The flag set on the next statement keeps this coroutine from starting again on
				// later frames.
				if (type5MoverDestroy == false) StartCoroutine(type4MoverDestroyTimer(2));
				
				type5MoverDestroy = true;
				
				// Each attached module is unparented and gets its colliders, script and physics
				// back. It then counts as a new live robot in both the current and total tallies,
				// and nulling the field makes the release happen once.
				if (modul1 != null) {
					modul1.transform.parent = null;
					modul1.GetComponent<BoxCollider>().enabled = true;
					modul1.GetComponent<SphereCollider>().enabled = true;
					modul1.GetComponent<microrobot>().enabled = true;
					modul1.rigidbody.isKinematic = false;
					modul1.GetComponent<microrobot>().model.GetComponent<Animator>().SetTrigger("activation");
					
					sceneController.GetComponent<sceneController>().microbesCount++;
					sceneController.GetComponent<sceneController>().sum_microbesCount++;
					Debug.Log("microrobot_modul_detach" + sceneController.GetComponent<sceneController>().microbesCount);
					modul1 = null;
				} 
				
				if (modul2 != null) {
					modul2.transform.parent = null;
					modul2.GetComponent<BoxCollider>().enabled = true;
					modul2.GetComponent<SphereCollider>().enabled = true;
					modul2.GetComponent<microrobot>().enabled = true;
					modul2.rigidbody.isKinematic = false;
					modul2.GetComponent<microrobot>().model.GetComponent<Animator>().SetTrigger("activation");

					sceneController.GetComponent<sceneController>().microbesCount++;
					sceneController.GetComponent<sceneController>().sum_microbesCount++;
					Debug.Log("microrobot_modul_detach" + sceneController.GetComponent<sceneController>().microbesCount);
					modul2 = null;
				}
				
				if (modul3 != null) {
					modul3.transform.parent = null;
					modul3.GetComponent<BoxCollider>().enabled = true;
					modul3.GetComponent<SphereCollider>().enabled = true;
					modul3.GetComponent<microrobot>().enabled = true;
					modul3.rigidbody.isKinematic = false;
					modul3.GetComponent<microrobot>().model.GetComponent<Animator>().SetTrigger("activation");

					sceneController.GetComponent<sceneController>().microbesCount++;
					sceneController.GetComponent<sceneController>().sum_microbesCount++;
					Debug.Log("microrobot_modul_detach" + sceneController.GetComponent<sceneController>().microbesCount);
					modul3 = null;
				}
			}
		}
		
		// When the level is complete, every robot spawns its explosion sprites and removes itself;
		// the kill counters are not changed on this path.
		if (sceneController.GetComponent<sceneController>().complete) {
			
				sprite_explode1 = Instantiate(Resources.Load("Prefabs/sprite_electro_explode1"), new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.Euler(0, 0, 0)) as GameObject;
				sprite_explode2 = Instantiate(Resources.Load("Prefabs/sprite_electro_explode2"), new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.Euler(0, 0, 0)) as GameObject;
				
				Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Only a left-button click while unpaused selects the robot. It goes into the slot given by
	/// the button controller's i, or into slot 0 when i exceeds 3, and the reticle is parented to
	/// it so it follows. Setting initialColor to green keeps the highlight after exit.
	/// </summary>
	void OnMouseDown() {
		if (Input.GetMouseButton(0) && !sceneController.GetComponent<sceneController>().gamePause) {
			initialColor = Color.green;
			int slot = GameObject.Find("buttons").GetComponent<cellButtonController>().i;
			if (slot <= 3) GameObject.Find("buttons").GetComponent<cellButtonController>().target[slot] = transform;
			if (slot > 3) GameObject.Find("buttons").GetComponent<cellButtonController>().target[0] = transform;
			
			if (target_ui != null) {
				target_ui.transform.position = transform.position;
				target_ui.transform.parent = transform;			
			}
		}
	}
	
	/// <summary>
	/// Keeps the reticle on this robot for as long as the pointer hovers over it.
	/// </summary>
	void OnMouseOver() {
		if (!sceneController.GetComponent<sceneController>().gamePause) {
			if (target_ui != null) {
				target_ui.transform.position = transform.position;
				target_ui.transform.parent = transform;			
			}
		}
	}
	
	/// <summary>
	/// Saves the current colour before tinting green so that exit can restore it.
	/// </summary>
	void OnMouseEnter() {
		if (!sceneController.GetComponent<sceneController>().gamePause) {
			initialColor = gameObject.renderer.material.color;
			gameObject.renderer.material.color = Color.green;
		}
	}
	
	/// <summary>
	/// On leaving, the reticle is parked at x 20 unless this robot is the one stored in the active
	/// slot: slot 0 when i exceeds 3, slot i otherwise.
	/// </summary>
	void OnMouseExit() {
		if (!sceneController.GetComponent<sceneController>().gamePause) {
			if (GameObject.Find("buttons").GetComponent<cellButtonController>().i > 3) {
				if (GameObject.Find("buttons").GetComponent<cellButtonController>().target[0] == null) {
					
					target_ui.transform.parent = null;
					target_ui.transform.position = new Vector3(20, 0, 0);
				}
				
				if (GameObject.Find("buttons").GetComponent<cellButtonController>().target[0] != null 
					&& transform != GameObject.Find("buttons").GetComponent<cellButtonController>().target[0]) {
						
					target_ui.transform.parent = null;
					target_ui.transform.position = new Vector3(20, 0, 0);
				}
		}
		
		if (GameObject.Find("buttons").GetComponent<cellButtonController>().i <= 3) {
			int slot = GameObject.Find("buttons").GetComponent<cellButtonController>().i;
			if (GameObject.Find("buttons").GetComponent<cellButtonController>().target[slot] == null) {
				
				target_ui.transform.parent = null;
				target_ui.transform.position = new Vector3(20, 0, 0);
			}
			
			if (GameObject.Find("buttons").GetComponent<cellButtonController>().target[slot] != null 
				&& transform != GameObject.Find("buttons").GetComponent<cellButtonController>().target[slot]) {
				
				target_ui.transform.parent = null;
				target_ui.transform.position = new Vector3(20, 0, 0);
			}
		}
		
		// Restores the saved colour; after a click that colour is green, so a selected robot stays
		// highlighted.
		gameObject.renderer.material.color = initialColor;
		}
	}
	
	/// <summary>
	/// Handles three kinds of contact: projectiles tagged sp_fly, blasts tagged center_blastSp, and
	/// the outer body named external_corpus_col.
	/// </summary>
	void OnCollisionEnter (Collision col) {
		if (col.gameObject.tag == "sp_fly") {
			
			// If this robot is the target in slot t (matched by name), the reticle and lock
			// reticle are parked aside. This happens only when they sit exactly at this robot's
			// position.
			if (GameObject.Find("buttons").GetComponent<cellButtonController>().target[GameObject.Find("buttons").GetComponent<cellButtonController>().t] != null 
			&& gameObject.name == GameObject.Find("buttons").GetComponent<cellButtonController>().target[GameObject.Find("buttons").GetComponent<cellButtonController>().t].name) {
				
				if (target_ui.transform.position == gameObject.transform.position) {
					target_ui.transform.position = new Vector3(20, 0, 0);
					target_ui.transform.parent = null;			
				}
				
				if (target_ui_lock != null && target_ui_lock.transform.position == gameObject.transform.position) {
					target_ui_lock.transform.position = new Vector3(22, 0, 0);
					target_ui_lock.transform.parent = null;
				}
			}
			
			// For a type 3 robot the first hit leaves 1 and shows damage effects, and the second
			// hit reaches 0 and kills it.
			countOfHits4Destroy--;
			
			if (countOfHits4Destroy <= 0 && !explode) {
				sprite_explode1 = Instantiate(Resources.Load("Prefabs/sprite_electro_explode1"), new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.Euler(0, 0, 0)) as GameObject;
				sprite_explode2 = Instantiate(Resources.Load("Prefabs/sprite_electro_explode2"), new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.Euler(0, 0, 0)) as GameObject;
				
				sceneController.GetComponent<sceneController>().microbesCount--;
				sceneController.GetComponent<sceneController>().mCountToDmg--;
				sceneController.GetComponent<sceneController>().qtyOfAnnihilated++;
			}
			
			// A surviving robot gets a ridge sprite attached as a child, pushed 1.55 units along
			// its local z, and sparks spawned at its position.
			if (countOfHits4Destroy >= 1) {
				sprite_plazma_ridlle = Instantiate(Resources.Load("Prefabs/sprite_plazma_ridlle"), new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation) as GameObject;
				sprite_sparks1 = Instantiate(Resources.Load("Prefabs/sprite_sparks1"), new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation) as GameObject;
				
				sprite_plazma_ridlle.transform.parent = gameObject.transform;
				
				sprite_sparks1.transform.rotation *= Quaternion.Euler(0, sprite_sparks1.transform.localRotation.y + 90, sprite_sparks1.transform.localRotation.z + 180);
				sprite_sparks1.transform.localPosition = new Vector3(sprite_sparks1.transform.localPosition.x, sprite_sparks1.transform.localPosition.y, sprite_sparks1.transform.localPosition.z);
				
				sprite_plazma_ridlle.transform.rotation *= Quaternion.Euler(0, sprite_plazma_ridlle.transform.localRotation.y + 90, sprite_plazma_ridlle.transform.localRotation.z + 180);
				sprite_plazma_ridlle.transform.localPosition = new Vector3(sprite_plazma_ridlle.transform.localPosition.x, sprite_plazma_ridlle.transform.localPosition.y, sprite_plazma_ridlle.transform.localPosition.z + 1.55f);
				
			}
				
			// The projectile is consumed whether or not the hit is fatal.
			Destroy(col.gameObject);

			// Lowers m_index by Screen.width / (100 * m_line_minus_multiplier) per kill, but only
			// while it is positive; a width of 1000 with multiplier 2 takes off 5.
			if (countOfHits4Destroy <= 0 && !explode) {
				if (sceneController.GetComponent<sceneController>().m_index > 0) {
					sceneController.GetComponent<sceneController>().m_index -= Screen.width / (100 * sceneController.GetComponent<sceneController>().m_line_minus_multiplier);
				}
				
				// An attacking robot stops counting as a danger once, when it dies.
				if (isAttack) {
					sceneController.GetComponent<sceneController>().dangerCount -= 1;
				}
				
				explode = true;
				Destroy(gameObject);
			}
		}
		
		// A blast kills outright whatever hits remain, with the same counter updates as a fatal
		// projectile hit; explode stops this after another path has already killed the robot.
		if (col.gameObject.tag == "center_blastSp" && !explode) {
			if (target_ui != null && target_ui.transform.position == gameObject.transform.position) {
				target_ui.transform.position = new Vector3(20, 0, 0);
				target_ui.transform.parent = null;			
			}
			
			if (target_ui_lock != null && target_ui_lock.transform.position == gameObject.transform.position) {
					target_ui_lock.transform.position = new Vector3(22, 0, 0);
					target_ui_lock.transform.parent = null;
			}
			
			sprite_explode1 = Instantiate(Resources.Load("Prefabs/sprite_electro_explode1"), new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.Euler(0, 0, 0)) as GameObject;
			sprite_explode2 = Instantiate(Resources.Load("Prefabs/sprite_electro_explode2"), new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.Euler(0, 0, 0)) as GameObject;
				
				sceneController.GetComponent<sceneController>().microbesCount--;
				sceneController.GetComponent<sceneController>().mCountToDmg--;
				sceneController.GetComponent<sceneController>().qtyOfAnnihilated++;
				
			if (sceneController.GetComponent<sceneController>().m_index > 0) {
				sceneController.GetComponent<sceneController>().m_index -= Screen.width / (100 * sceneController.GetComponent<sceneController>().m_line_minus_multiplier);
			}
			
			if (isAttack) {
				sceneController.GetComponent<sceneController>().dangerCount -= 1;
			}
			
			explode = true;
			Destroy(gameObject);
		}

		// Types below 2 and types 2, 3 and 5 raise dangerCount once and are marked attacking; type
		// 4 does not attack here. Types below 2 and type 2 reveal their poison sprite after a
		// delay, and type 3 spawns sparks after one second.
		if (col.gameObject.name == "external_corpus_col") {
			if (microrobotType < 2) {
				StartCoroutine(mT1attackCountdown(1.0f));
				
				sceneController.GetComponent<sceneController>().dangerCount += 1;
				isAttack = true;
			}
			
			if (microrobotType == 2) {
				sceneController.GetComponent<sceneController>().dangerCount++;
				isAttack = true;
				StartCoroutine(mT2attackCountdown(2.0f));
			}
			if (microrobotType == 3) {
				StartCoroutine(mT3attackCountdown(1.0f));
				
				sceneController.GetComponent<sceneController>().dangerCount += 1;
				isAttack = true;
			}
			
			if (microrobotType == 5) {
				sceneController.GetComponent<sceneController>().dangerCount += 1;
				isAttack = true;
			}
		}
		
	}
	
	/// <summary>
	/// Runs each physics step while touching the outer body. Types below 2 and type 3 drain h_index
	/// at once, while types 2 and 5 first use up attackCountdown. The drain is Screen.width / 200
	/// per second while h_index is positive, so a 1000-pixel screen loses 5 per second.
	/// </summary>
	void OnCollisionStay(Collision col) {
		if (col.gameObject.name == "external_corpus_col") {
		
			if (microrobotType < 2) {
				if (sceneController.GetComponent<sceneController>().h_index > 0) {
					sceneController.GetComponent<sceneController>().h_index -= Screen.width / 200 * Time.deltaTime;
				}
				sceneController.GetComponent<sceneController>().dangerScreen = true;
			} 
				
			if (microrobotType == 3) {
				if (sceneController.GetComponent<sceneController>().h_index > 0) {
					sceneController.GetComponent<sceneController>().h_index -= Screen.width / 200 * Time.deltaTime;
				}	
				sceneController.GetComponent<sceneController>().dangerScreen = true;
			}
			
			if (microrobotType == 2) {
				
				model.GetComponent<Animator>().SetTrigger("landing");
			
				// Counts down only during contact, so the delay builds up across separate touches;
				// nothing shown here resets it.
				attackCountdown -= Time.deltaTime;
		
				if (attackCountdown <= 0) {
					if (sceneController.GetComponent<sceneController>().h_index > 0) {
						sceneController.GetComponent<sceneController>().h_index -= Screen.width / 200 * Time.deltaTime;
					}
					sceneController.GetComponent<sceneController>().dangerScreen = true;

				}
			}
			
			if (microrobotType == 5) {
				
				model.GetComponent<Animator>().SetTrigger("landing");
			
				attackCountdown -= Time.deltaTime;
		
				if (attackCountdown <= 0) {
					if (sceneController.GetComponent<sceneController>().h_index > 0) {
						sceneController.GetComponent<sceneController>().h_index -= Screen.width / 200 * Time.deltaTime;
					}
					sceneController.GetComponent<sceneController>().dangerScreen = true;
					
					// Spawns the poison cloud as a child once, placed 0.35 units along its local
					// z.
					if (type5AttackOn == true) {
						smouk_poison2 = Instantiate(Resources.Load("Prefabs/smouk_poison1"), transform.position, gameObject.transform.rotation) as GameObject;
						smouk_poison2.transform.parent = gameObject.transform;
						smouk_poison2.transform.rotation *= Quaternion.Euler(0, smouk_poison2.transform.localRotation.y + 90, smouk_poison2.transform.localRotation.z + 90);
						smouk_poison2.transform.localPosition = new Vector3(smouk_poison2.transform.localPosition.x, smouk_poison2.transform.localPosition.y, smouk_poison2.transform.localPosition.z + 0.35f);

						isAttack = true;
						type5AttackOn = false;
					}
				}
			}
		}
		
		
	}
	
	/// <summary>
	/// Waits one second after contact, then shows and animates the robot's existing poison sprite,
	/// which must already be assigned.
	/// </summary>
	IEnumerator mT1attackCountdown(float seconds) {
		
		yield return new WaitForSeconds(1f);	
		
		smouk_poison1.renderer.enabled = true;
		smouk_poison1.GetComponent<Animator>().enabled = true;
	}
	
	/// <summary>
	/// After one second, spawns two spark sprites as children, offset 0.5 above and 0.5 below the
	/// robot on its local y.
	/// </summary>
	IEnumerator mT3attackCountdown(float seconds) {
		
		yield return new WaitForSeconds(1f);	
		
		smouk_poison2 = Instantiate(Resources.Load("Prefabs/sprite_sparks_type3_attack1"), transform.position, gameObject.transform.rotation) as GameObject;
		smouk_poison2.transform.parent = gameObject.transform;
		smouk_poison2.transform.rotation *= Quaternion.Euler(0, smouk_poison2.transform.localRotation.y + 90, smouk_poison2.transform.localRotation.z + 270);
		smouk_poison2.transform.localPosition = new Vector3(smouk_poison2.transform.localPosition.x + 0.1f, smouk_poison2.transform.localPosition.y + 0.5f, smouk_poison2.transform.localPosition.z);
		
		smouk_poison1 = Instantiate(Resources.Load("Prefabs/sprite_sparks_type3_attack2"), transform.position, gameObject.transform.rotation) as GameObject;
		smouk_poison1.transform.parent = gameObject.transform;
		smouk_poison1.transform.rotation *= Quaternion.Euler(0, smouk_poison1.transform.localRotation.y + 90, smouk_poison1.transform.localRotation.z + 270);
		smouk_poison1.transform.localPosition = new Vector3(smouk_poison1.transform.localPosition.x + 0.1f, smouk_poison1.transform.localPosition.y - 0.5f, smouk_poison1.transform.localPosition.z);
	}
	
	/// <summary>
	/// Does the same reveal as the type 1 timer, but after two seconds.
	/// </summary>
	IEnumerator mT2attackCountdown(float seconds) {
		
		yield return new WaitForSeconds(2f);	
		
		smouk_poison1.renderer.enabled = true;
		smouk_poison1.GetComponent<Animator>().enabled = true;
	}
	
	/// <summary>
	/// Two seconds after a type 4 robot stops, spawns a destroy cloud and swaps the model's
	/// material, then chains destroyType4 for a further 0.2 seconds.
	/// </summary>
	IEnumerator type4MoverDestroyTimer(float seconds) {
		
		yield return new WaitForSeconds(2f);
		type5MoverDestroy = true;
		type4_mover_destroy_cloud = Instantiate(Resources.Load("Prefabs/sprite_type4_destroy_cloud"), new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation) as GameObject;
				type4_mover_destroy_cloud.transform.rotation *= Quaternion.Euler(0, type4_mover_destroy_cloud.transform.localRotation.y + 90, type4_mover_destroy_cloud.transform.localRotation.z + 180);
				type4_mover_destroy_cloud.transform.localPosition = new Vector3(type4_mover_destroy_cloud.transform.localPosition.x, type4_mover_destroy_cloud.transform.localPosition.y, type4_mover_destroy_cloud.transform.localPosition.z + 1.0f);

				model4Mtl.renderer.material = type4destroyMtl;
				
				StartCoroutine(destroyType4(0.2f));
	}
	
	/// <summary>
	/// Removes the robot and decrements microbesCount without touching qtyOfAnnihilated; Destroy
	/// takes effect at frame end, so the lines after it still run.
	/// </summary>
	IEnumerator destroyType4(float seconds) {
		
		yield return new WaitForSeconds(0.2f);
		
		Destroy(gameObject);
		sceneController.GetComponent<sceneController>().microbesCount--;				
		Debug.Log("microrobot_type4_destroyed" + sceneController.GetComponent<sceneController>().microbesCount);
			
	}
}
