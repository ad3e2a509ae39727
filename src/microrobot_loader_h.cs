/*
 * Spawns microrobots at this object's x position, scattered up to 10 units above or below it in y,
 * while sceneController's loadingMicrorobots is true. Awake and the reCheckLlp coroutine set the
 * spawn interval range and the batch size from sceneController's lastLevelPlayed. Update arms a
 * deadline and, once it passes, rolls one number that fixes the prefab for the whole batch. It
 * then spawns multiplier copies and adds one to both microbe counters on sceneController for each.
 * Finally it draws a new interval and re-arms.
 */
using UnityEngine;
using System.Collections;

public class microrobot_loader_h : MonoBehaviour {
	
	public GameObject microrobot;
	public GameObject sceneController;
	public float timerSec;
	public bool reTimer;
	
	/// <summary>
	/// Number of robots spawned each time the deadline passes; every robot in one batch gets the
	/// same type from the single roll.
	/// </summary>
	public int multiplier;

	/// <summary>
	/// Absolute Time.time deadline of the next batch; 0 means disarmed. Starting at 1 makes the
	/// first batch come about one second into the scene while reTimer is false.
	/// </summary>
	public float timer = 1;
	public int timeStep = 2;
	public int timeStepMin = 2;
	public int timeStepMax = 8;
	
	// Use this for initialization
	void Start () {
		
	}


	/// <summary>
	/// Every Awake in a scene runs before any Start, and sceneController loads lastLevelPlayed from
	/// PlayerPrefs in its Start, so these values come from whatever lastLevelPlayed holds before
	/// that load; reCheckLlp replaces them 3 seconds later.
	/// </summary>
	void Awake (){
		if(sceneController.GetComponent<sceneController>().lastLevelPlayed <= 1){
				timeStepMin = 4;
				timeStepMax = 7;
				multiplier = 2;
			}
				if(sceneController.GetComponent<sceneController>().lastLevelPlayed == 2){
				timeStepMin = 26;
				timeStepMax = 32;
				multiplier = 3;
			}
				if(sceneController.GetComponent<sceneController>().lastLevelPlayed == 3){
				timeStepMin = 28;
				timeStepMax = 36;
				multiplier = 3;
			}
				if(sceneController.GetComponent<sceneController>().lastLevelPlayed == 4){
				timeStepMin = 28;
				timeStepMax = 35;
				multiplier = 5;
			}
				if(sceneController.GetComponent<sceneController>().lastLevelPlayed == 5){
				timeStepMin = 20;
				timeStepMax = 28;
				multiplier = 5;
			}

			if(sceneController.GetComponent<sceneController>().lastLevelPlayed >= 6){
				timeStepMin = 15;
				timeStepMax = 24;
				multiplier = 5;
			}
		
		StartCoroutine(reCheckLlp(3));
	}

	// Update is called once per frame
	void Update () {
		
		if(sceneController.GetComponent<sceneController>().loadingMicrorobots == true){
		

			if(reTimer == true){
				timer = Time.time + timeStep;
				reTimer = false;
			}
		
			// The timer != 0 test keeps a disarmed deadline from firing, since Time.time is never
			// below 0.
			if(Time.time >= timer && timer != 0){
				// The integer overload of Random.Range excludes its upper bound, so the roll is 1
				// to 999.
				int numberRandom = Random.Range(1, 1000);
					for(int i=0; i < multiplier; i++){
				if(numberRandom >= 1 && numberRandom <= 500) {
					//Type 1 - normal
					microrobot = Instantiate(Resources.Load("Prefabs/microrobot"),new Vector3(transform.position.x, Random.Range(transform.position.y - 10f, transform.position.y + 10f), 0.687609696F), Quaternion.Euler(0, 0, 0)) as GameObject;
					sceneController.GetComponent<sceneController>().microbesCount += 1;
					sceneController.GetComponent<sceneController>().sum_microbesCount += 1;
					timer = 0;
					Debug.Log("microrobot_load_h" + sceneController.GetComponent<sceneController>().microbesCount);
				}
				if(numberRandom >= 501 && numberRandom < 800) {
					//Type 2 - with eyes (buttons)
					microrobot = Instantiate(Resources.Load("Prefabs/microrobot_type2"),new Vector3(transform.position.x, Random.Range(transform.position.y - 10f, transform.position.y + 10f), 0.687609696F), Quaternion.Euler(0, 0, 0)) as GameObject;
					sceneController.GetComponent<sceneController>().microbesCount += 1;
					sceneController.GetComponent<sceneController>().sum_microbesCount += 1;
					timer = 0;
					Debug.Log("microrobot_load_h" + sceneController.GetComponent<sceneController>().microbesCount);
				}
				if(numberRandom >= 800 && numberRandom < 850) {
					//Type 3 - with close eyes
					microrobot = Instantiate(Resources.Load("Prefabs/microrobot_type3"),new Vector3(transform.position.x, Random.Range(transform.position.y - 10f, transform.position.y + 10f), 0.687609696F), Quaternion.Euler(0, 0, 0)) as GameObject;
					sceneController.GetComponent<sceneController>().microbesCount += 1;
					sceneController.GetComponent<sceneController>().sum_microbesCount += 1;
					timer = 0;
					Debug.Log("microrobot_load_h" + sceneController.GetComponent<sceneController>().microbesCount);
				}
				// Values 850 to 999 also give type 2, so type 2 covers about 45% of rolls against
				// 5% for type 3.
				if(numberRandom >= 850) {
					//Type 2 - with eyes (buttons)
					microrobot = Instantiate(Resources.Load("Prefabs/microrobot_type2"),new Vector3(transform.position.x, Random.Range(transform.position.y - 10f, transform.position.y + 10f), 0.687609696F), Quaternion.Euler(0, 0, 0)) as GameObject;
					sceneController.GetComponent<sceneController>().microbesCount += 1;
					sceneController.GetComponent<sceneController>().sum_microbesCount += 1;
					timer = 0;
					Debug.Log("microrobot_load_h" + sceneController.GetComponent<sceneController>().microbesCount);
				}
			}
				
					// The integer overload excludes the maximum, so a 7 to 14 range gives a wait
					// of 7 to 13 seconds. This also runs when multiplier is 0 and nothing spawned.
					timeStep = Random.Range(timeStepMin, timeStepMax);
					reTimer = true;
							
				}
		
			}
			else return;
	}

	/// <summary>
	/// Waits a fixed 3 seconds, by which time sceneController.Start has loaded lastLevelPlayed,
	/// then sets the interval range and batch size for the rest of the scene; levels below 1 share
	/// level 1's values and levels above 6 share level 6's.
	/// </summary>
	IEnumerator reCheckLlp(float seconds){
		yield return new WaitForSeconds(3);
		if(sceneController.GetComponent<sceneController>().lastLevelPlayed <= 1){
			timeStepMin = 7;
			timeStepMax = 14;
			multiplier = 1;
		}
		if(sceneController.GetComponent<sceneController>().lastLevelPlayed == 2){
			timeStepMin = 7;
			timeStepMax = 14;
			multiplier = 2;
		}
		if(sceneController.GetComponent<sceneController>().lastLevelPlayed == 3){
			timeStepMin = 22;
			timeStepMax = 30;
			multiplier = 3;
		}
		if(sceneController.GetComponent<sceneController>().lastLevelPlayed == 4){
			timeStepMin = 24;
			timeStepMax = 32;
			multiplier = 4;
		}
		if(sceneController.GetComponent<sceneController>().lastLevelPlayed == 5){
			timeStepMin = 24;
			timeStepMax = 32;
			multiplier = 5;
		}
		if(sceneController.GetComponent<sceneController>().lastLevelPlayed >= 6){
			timeStepMin = 24;
			timeStepMax = 30;
			multiplier = 5;
		}
	}
}
