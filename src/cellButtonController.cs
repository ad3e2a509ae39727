/*
 * Fires five launcher objects at targets and cycles the colour the player must press. A
 * cellButtonsData click stores hold_target and sets fire. Each Update then picks the launcher
 * whose angular sector contains the current target and steps it toward that target's
 * microrobots_target. On arrival it pushes the launcher and starts fire3. Half a second later
 * fire3 reshuffles button colours, picks a new required colour and respawns the launcher if its
 * slot is empty, while the following Update hands the launcher its attack target through fire4.
 */
using UnityEngine;
using System.Collections;

public class cellButtonController : MonoBehaviour {
	public GUIStyle but;
	/// <summary>
	/// Signed angle in degrees between this object's up vector and the current target's position,
	/// negative when the target lies left of this object on x; it decides which launcher fires.
	/// </summary>
	public float sectorDetect;

	/// <summary>
	/// Four target slots read through index t; slot 0 starts null.
	/// </summary>
	public Transform[] target;
	/// <summary>
	/// i is the next shot's number, raised by cellButtonsData clicks and wrapped back to 1 in
	/// Update; t is the target index derived from it.
	/// </summary>
	public int i, t;

	/// <summary>
	/// Target chosen at click time; the fire4 step gives it to the launched object as its attack
	/// target.
	/// </summary>
	public Transform hold_target;
	/// <summary>
	/// Stage flags: fire steps a launcher toward the target, fire2 marks a launcher in flight,
	/// fire4 hands the target over after fire3 has run.
	/// </summary>
	public bool fire, fire2, fire4;

	/// <summary>
	/// One launcher per 72-degree sector; each matching sp*_test object holds the sp_test component
	/// used for respawning and reset when its launcher is missing.
	/// </summary>
	public Transform sp1, sp2, sp3, sp4, sp5;
	public GameObject sp1_test, sp2_test, sp3_test, sp4_test, sp5_test;
	
	/// <summary>
	/// Launcher currently being fired; cleared by the fire4 hand-over.
	/// </summary>
	public Transform pushObj;
	
	/// <summary>
	/// Ordered by buttonN, so index k holds button k+1; sized for five.
	/// </summary>
	public GameObject[] cellButtonsArray;
	private GameObject[] buttons;
	
	public string[] colors;
	
	public int cellButtonsCount;
	public int cellArrayButtonsCount;
	public int colorL;
	
	[HideInInspector]
	public string sp_fly_color; 
	public string previousColor;
	public string nextColor;
	
	/// <summary>
	/// Per-frame step of Vector3.MoveTowards in world units, so launch speed depends on frame rate.
	/// </summary>
	private float speedOfLoadSpFly = 0.135f;
	
	private int counter = 6;
	private int timer = 10;
	
	/// <summary>
	/// Static, so it is shared by every instance and holds only the most recently respawned
	/// launcher.
	/// </summary>
	public static GameObject re_load_sp = null;
	
	void Start () {
		// Looked up by exact name; fire3 renames respawned launchers to these same names.
		sp1 = GameObject.Find("sp_fly1").transform;
		sp2 = GameObject.Find("sp_fly2").transform;
		sp3 = GameObject.Find("sp_fly3").transform;
		sp4 = GameObject.Find("sp_fly4").transform;
		sp5 = GameObject.Find("sp_fly5").transform;

	}
	
	void Awake () {
		target = new Transform[4];
		target[0] = null;
		i = 1;

		GameObject[] findButtons = GameObject.FindGameObjectsWithTag("cellButton");
		
		cellButtonsCount = findButtons.Length;
		cellButtonsArray = new GameObject[5];
		
		// Scans the tagged buttons repeatedly, storing the one whose buttonN equals l at index l-1
		// and then advancing l; buttons numbered 1 to 5 in any order fill the array in one or more
		// passes.
		int l = 1;
		
		while(l <= cellButtonsCount)
		{
			foreach(GameObject f in findButtons)
			{
				cellButtonsData cellscript =  f.GetComponent<cellButtonsData>();
				
				if(cellscript.buttonN == l)
				{
					cellButtonsArray[l-1] = f;
					l++;
				}
			}
		}
		
		colors = new string[5];
		colors[0] = "green";
		colors[1] = "red";
		colors[2] = "orange";
		colors[3] = "darkblue";
		colors[4] = "blue";
		
		colorL = colors.Length;
		
		// Integer Random.Range excludes its upper bound, so this first pick draws from indices 0
		// to 3.
		sp_fly_color = colors[Random.Range(0,4)];
		previousColor = sp_fly_color;
	}
	
	/// <summary>
	/// Deals each of the five colours to a distinct button. It clears every colour, then for each
	/// colour starts at a random index from 0 to 3 and steps one way round the array, wrapping,
	/// until it reaches an empty button. Example: indices 1 and 2 taken, start 1, reverse false: it
	/// probes 1, then 2, then fills 3. The direction is fixed for the whole call.
	/// </summary>
	void randomizeButtons()
	{
		foreach(GameObject b in cellButtonsArray)
		{
			b.GetComponent<cellButtonsData>().buttonColor = string.Empty;
		}
		
		bool reverse = Random.Range(0,2) == 0;
		
		foreach(string s in colors)
		{
			int random = Random.Range(0, colors.Length - 1);
			bool noEqual = false;
			
			while(!noEqual)
			{
				if(cellButtonsArray[random].GetComponent<cellButtonsData>().buttonColor != string.Empty)
				{
					if(reverse)
						random = random == 0? colors.Length - 1 : random - 1;
					else
						random = random == colors.Length - 1? 0 : random + 1;
				}
				else
				{
					cellButtonsArray[random].GetComponent<cellButtonsData>().buttonColor = s;
					noEqual = true;
				}
			}
		}
	}
	
	void Update()
	{
		// Trace: a click with i at 2 aims hold_target at target[2] and raises i to 3, so t becomes
		// 2 here and the launcher flies to that same target; a click at i 4 raises i to 5, which
		// wraps to 1 and gives t 0.
		if(i > 4)
			i = 1;
		
		if(i < 4)
			t = i - 1;
		
		if(i == 4)
			t = 3;
		
		// Runs every frame while fire is set, moving the chosen launcher one step per frame.
		if(target[t] != null && fire == true){
			Vector3 a = this.transform.up;
			Vector3 b = target[t].transform.position;
			
			// Vector3.Angle returns 0 to 180, so the sign comes from which side the target lies on
			// x; e.g. 50 degrees on the left becomes -50 and selects sp5.
			if(target[t].transform.position.x >= this.transform.position.x){
				sectorDetect = Vector3.Angle(a, b);
			}
			
			if(target[t].transform.position.x < this.transform.position.x){
				sectorDetect = -Vector3.Angle(a, b);
			}
			
			// Sectors: [-36,36] sp1, (36,108] sp2, (108,180] sp3, (-180,-108] sp4, (-108,-36) sp5.
			if(sectorDetect >= -36f && sectorDetect <= 36f)
			{
				if(sp1 != null)
				{
					// Turns physics on, starts the launcher's own destroy timer and records it in
					// pushObj with fire2 so the arrival check below can find it.
					sp1.rigidbody.isKinematic = false;
					sp1.GetComponent<sp_fly>().timerToDestroy = true;
					sp1.position = Vector3.MoveTowards(sp1.position, target[t].GetComponent<microrobot>().microrobots_target, this.speedOfLoadSpFly);// поменять ктаргету положение
					pushObj = sp1;	
					fire2= true;
					
				}
				// With this slot's launcher gone, its sp_test timer is reset instead of firing.
				if(sp1 == null){
					sp1_test.GetComponent<sp_test>().sp_timer = 0;	
				}
			}
			
			if(sectorDetect > 36f && sectorDetect <= 108f)
			{
				if(sp2 != null)
				{
					sp2.rigidbody.isKinematic = false;
					sp2.GetComponent<sp_fly>().timerToDestroy = true;			
					sp2.position = Vector3.MoveTowards(sp2.position, target[t].GetComponent<microrobot>().microrobots_target, this.speedOfLoadSpFly);
					pushObj = sp2;
					fire2 = true;
				}
				
				if(sp2 == null)
				{
					sp2_test.GetComponent<sp_test>().sp_timer = 0;	
				}
			}
			
			if(sectorDetect > 108f && sectorDetect <= 180f)
			{				
				if(sp3 != null)
				{
					sp3.rigidbody.isKinematic = false;
					sp3.GetComponent<sp_fly>().timerToDestroy = true;			
					sp3.position = Vector3.MoveTowards(sp3.position, target[t].GetComponent<microrobot>().microrobots_target, this.speedOfLoadSpFly);
					pushObj = sp3;
					fire2 = true;
				}
				
				if(sp3 == null)
				{
					sp3_test.GetComponent<sp_test>().sp_timer = 0;	
				}
			}
			
			if(sectorDetect > -180f && sectorDetect <= -108f)
			{
				if(sp4 != null)
				{
					sp4.rigidbody.isKinematic = false;
					sp4.GetComponent<sp_fly>().timerToDestroy = true;			
					sp4.position = Vector3.MoveTowards(sp4.position, target[t].GetComponent<microrobot>().microrobots_target, this.speedOfLoadSpFly);
					pushObj = sp4;
					fire2 = true;
				}
				
				if(sp4 == null)
				{
					sp4_test.GetComponent<sp_test>().sp_timer = 0;	
				}
			}
			
			if(sectorDetect > -108f && sectorDetect < -36f)
			{
				if(sp5 != null)
				{
					sp5.rigidbody.isKinematic = false;
					sp5.GetComponent<sp_fly>().timerToDestroy = true;			
					sp5.position = Vector3.MoveTowards(sp5.position,  target[t].GetComponent<microrobot>().microrobots_target, this.speedOfLoadSpFly);
					pushObj = sp5;
					fire2 = true;
				}
				
				if(sp5 == null)
				{
					sp5_test.GetComponent<sp_test>().sp_timer = 0;	
				}
			}
		}
		
		// MoveTowards returns the target point itself once within one step, so this equality
		// becomes true on arrival.
		if(pushObj != null && fire2 == true && target[t] != null)
		{		
			if(pushObj.transform.position == target[t].GetComponent<microrobot>().microrobots_target)
			{			
				fire = false;
				// Clearing fire stops the stepping above; the push goes along the launcher's
				// negative forward axis.
				pushObj.rigidbody.AddForce(-pushObj.transform.forward * 20f, ForceMode.Force);
				
				StartCoroutine(fire3(0.5f));
			}
		}
		
		// Runs on the Update after fire3 sets fire4: gives hold_target to the launcher's sp_fly
		// and releases pushObj. With no hold_target only the flag is cleared and pushObj stays
		// set.
		if(fire4 == true && pushObj != null)
		{	
			if(hold_target != null)
			{
				pushObj.GetComponent<sp_fly>().attack = true;
				pushObj.GetComponent<sp_fly>().target_to_attack = hold_target;
				pushObj = null;
				fire4 = false;
			}
			
			if(hold_target == null)
			{
				fire4 = false;
			}
		}
	}
	
	private IEnumerator fire3(float seconds)
	{
		// Waits a fixed half second.
		yield return new WaitForSeconds(0.5f);

		// fire4 is acted on only in the next Update, so pushObj is still set for the respawn
		// below.
		fire4 = true;

		randomizeButtons();
		
		// Picks the next colour from indices 0 to 4. On a repeat, a middle index moves to the one
		// below or above, index 0 switches to blue and index 4 to the one below.
		int randomC = Random.Range(0,5);
		nextColor = colors[randomC];
		
		previousColor = sp_fly_color;
		
		if(nextColor != previousColor)
		{
			sp_fly_color = nextColor;
		}
		
		if(nextColor == previousColor)
		{
			if(randomC < 4 && randomC > 0)
			{
				// Example: randomC 2 with a draw of 1 gives 2+2-1 = 3, darkblue; a draw of 0 gives
				// index 1, red.
				sp_fly_color = colors[randomC + Random.Range(0,2) * 2 - 1];
			}
			
			if(randomC == 4)
			{
				sp_fly_color = colors[3];
			}
			
			if(randomC == 0)
			{
				sp_fly_color = colors[4];
			}
		}
		
		if(pushObj != null){
			
			// The launcher is matched by name. If its slot's sp_test has sp_on_place false, a
			// prefab from Resources is created at that slot's fixed pose and renamed, since
			// Instantiate appends (Clone) and the name checks here would then miss it.
			if(pushObj.name == "sp_fly1")
			{
				if (sp1_test.GetComponent<sp_test>().sp_on_place == false) {
					re_load_sp = Instantiate(Resources.Load("Prefabs/sp_fly1"), new Vector3(0.0007969737f, 1.340022f, 0.6879687f), Quaternion.Euler(90, 0, 0)) as GameObject;
					re_load_sp.name = "sp_fly1";
					
					sp1 = re_load_sp.transform;
					sp1_test.GetComponent<sp_test>().sp1 = re_load_sp.transform;
				}	
				
				// Clearing fire2 stops the arrival check from triggering again for this launcher.
				fire2 = false;
				pushObj.GetComponent<sp_fly>().color_change = false;
			}
			
			if(pushObj.name == "sp_fly2"){
				if (sp2_test.GetComponent<sp_test>().sp_on_place == false) {
					re_load_sp = Instantiate(Resources.Load("Prefabs/sp_fly2"), new Vector3(1.291298f, 0.3385593f, 0.6879687f), Quaternion.Euler(12.15596f,270.3853f,270.169f)) as GameObject;
					re_load_sp.name = "sp_fly2";
					
					sp2 = re_load_sp.transform;
					sp2_test.GetComponent<sp_test>().sp2 = re_load_sp.transform;
				}
				
				fire2 = false;
				pushObj.GetComponent<sp_fly>().color_change = false;
			}
			
			if(pushObj.name == "sp_fly3"){
				if (sp3_test.GetComponent<sp_test>().sp_on_place == false) {
					re_load_sp = Instantiate(Resources.Load("Prefabs/sp_fly3"), new Vector3(0.8162387f, -1.135006f, 0.6876097f), Quaternion.Euler(312.6522f, 294.8061f, 230.2077f)) as GameObject;
					re_load_sp.name = "sp_fly3";
					
					
					sp3 = re_load_sp.transform;
					sp3_test.GetComponent<sp_test>().sp3 = re_load_sp.transform;
				}
				
				fire2 = false;
				pushObj.GetComponent<sp_fly>().color_change = false;
			}
			
			if(pushObj.name == "sp_fly4"){
				if (sp4_test.GetComponent<sp_test>().sp_on_place == false) {
					re_load_sp = Instantiate(Resources.Load("Prefabs/sp_fly4"), new Vector3(-0.656759f, -1.220012f, 0.6876097f), Quaternion.Euler(298.782f,90.55955f,89.87841f)) as GameObject;
					re_load_sp.name = "sp_fly4";
					
					sp4 = re_load_sp.transform; 
					sp4_test.GetComponent<sp_test>().sp4 = re_load_sp.transform;
				}
				
				fire2 = false;
				pushObj.GetComponent<sp_fly>().color_change = false;
			}
			
			if(pushObj.name == "sp_fly5"){
				if (sp5_test.GetComponent<sp_test>().sp_on_place == false) {
					re_load_sp = Instantiate(Resources.Load("Prefabs/sp_fly5"), new Vector3(-1.362661f, 0.2783549f, 0.691884f), Quaternion.Euler(16.84001f,93.12115f,91.78806f)) as GameObject;
					re_load_sp.name = "sp_fly5";
					
					sp5 = re_load_sp.transform; 
					sp5_test.GetComponent<sp_test>().sp5 = re_load_sp.transform;
				}
				
				fire2 = false;
				pushObj.GetComponent<sp_fly>().color_change = false;
			}
		}
	}

}
