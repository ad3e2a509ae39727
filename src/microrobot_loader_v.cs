/*
 * Spawns microrobots at this object's y position, scattered up to 10 units left or right of it in
 * x, while sceneController's loadingMicrorobots is true. The batch size and interval range come
 * from sceneController's lastLevelPlayed, first in Awake and again in reCheckLlp. In Update a
 * passed deadline fires one batch, and a single roll picks one of four prefabs for all of it. Each
 * robot adds one to microbesCount and sum_microbesCount. A fresh interval is then drawn, and
 * reTimer turns it into a new deadline on the next frame.
 */
using UnityEngine;
using System.Collections;

public class microrobot_loader_v : MonoBehaviour {
	
	public GameObject microrobot;
	public GameObject sceneController;
	public float timerSec;
	public bool reTimer;

	public int multiplier;

	/// <summary>
	/// Deadline in Time.time seconds; it is set to 0 after a spawn so the fire check stays false
	/// until reTimer sets it again.
	/// </summary>
	public float timer = 1;
	public int timeStep = 2;
	public int timeStepMin = 2;
	public int timeStepMax = 8;
	
	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// This reads lastLevelPlayed before sceneController's Start has loaded it from PlayerPrefs,
	/// since every Awake runs before any Start; the coroutine started at the end corrects these
	/// values. Here level 3 gets the same values as level 2.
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
				timeStepMin = 26;
				timeStepMax = 32;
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
				// timeStep is a whole number of seconds, so a step of 9 drawn when Time.time is
				// 40.2 fires on the first frame at or after 49.2.
				timer = Time.time + timeStep;
				reTimer = false;
			}
		
			if(Time.time >= timer && timer != 0){
				// Gives 1 to 999. Types split 500, 199, 100 and 200.
				int numberRandom = Random.Range(1, 1000);
				// A multiplier of 0 spawns nothing, but the interval below is still redrawn.
				for(int i=0; i < multiplier; i++){
					if(numberRandom >= 1 && numberRandom <= 500) {
						//Type 1 - normal
						microrobot = Instantiate(Resources.Load("Prefabs/microrobot"),new Vector3(Random.Range(transform.position.x - 10f, transform.position.x + 10f), transform.position.y, 0.687609696F), Quaternion.Euler(0, 0, 0)) as GameObject;
						sceneController.GetComponent<sceneController>().microbesCount += 1;
						sceneController.GetComponent<sceneController>().sum_microbesCount += 1;
						timer = 0;
						Debug.Log("microrobot_load_v" + sceneController.GetComponent<sceneController>().microbesCount);
					}
					if(numberRandom >= 501 && numberRandom < 700) {
						//Type 2 - with eyes (buttons)
						microrobot = Instantiate(Resources.Load("Prefabs/microrobot_type2"),new Vector3(Random.Range(transform.position.x - 10f, transform.position.x + 10f), transform.position.y, 0.687609696F), Quaternion.Euler(0, 0, 0)) as GameObject;
						sceneController.GetComponent<sceneController>().microbesCount += 1;
						sceneController.GetComponent<sceneController>().sum_microbesCount += 1;
						timer = 0;
						Debug.Log("microrobot_load_v" + sceneController.GetComponent<sceneController>().microbesCount);
					}
					if(numberRandom >= 700 && numberRandom < 800) {
						//Type 3 - with close eyes
						microrobot = Instantiate(Resources.Load("Prefabs/microrobot_type3"),new Vector3(Random.Range(transform.position.x - 10f, transform.position.x + 10f), transform.position.y, 0.687609696F), Quaternion.Euler(0, 0, 0)) as GameObject;
						sceneController.GetComponent<sceneController>().microbesCount += 1;
						sceneController.GetComponent<sceneController>().sum_microbesCount += 1;
						timer = 0;
						Debug.Log("microrobot_load_v" + sceneController.GetComponent<sceneController>().microbesCount);
					}

					if(numberRandom >= 800) {
						//Type 4 - with Blood and Angry Eyes
						microrobot = Instantiate(Resources.Load("Prefabs/microrobot_type4"),new Vector3(Random.Range(transform.position.x - 10f, transform.position.x + 10f), transform.position.y, 0.687609696F), Quaternion.Euler(0, 0, 0)) as GameObject;
						sceneController.GetComponent<sceneController>().microbesCount += 1;
						sceneController.GetComponent<sceneController>().sum_microbesCount += 1;
						timer = 0;
						Debug.Log("microrobot_load_v" + sceneController.GetComponent<sceneController>().microbesCount);
					}

				}

			
				// The upper bound is exclusive: with level 4's values of 24 and 32 from
				// reCheckLlp, the wait is 24 to 31 seconds.
				timeStep = Random.Range(timeStepMin, timeStepMax);
				reTimer = true;
						
			}
		
		}
		else return;
	}

	/// <summary>
	/// After 3 seconds, levels 1 and below drop to a batch of 1 every 7 to 13 seconds and higher
	/// levels get larger batches; lastLevelPlayed values outside 1 to 6 fall into the two end
	/// cases.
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
