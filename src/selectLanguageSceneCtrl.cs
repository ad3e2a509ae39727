/*
 * Decides what the language screen does at start. If the saved preference says to remember the
 * language and the stored code is "rus" or "eng", Start loads the matching main-menu scene at
 * once. Otherwise the sign and sign2 objects are looked up by name. Update then shows or hides
 * both renderers to follow saveLanguageOptionNew, which this class never sets itself.
 */
using UnityEngine;

public class selectLanguageSceneCtrl : MonoBehaviour {



public bool saveLanguageOption;
public bool saveLanguageOptionNew;

public string saved_language;


public GameObject sign;
public GameObject sign2;

	// Use this for initialization
	void Start () {

	
	if(PlayerPrefs.HasKey("saveLanguageOption")) 	{
		
		// Convert.ToBoolean accepts "True" or "False" in any letter case and throws
		// FormatException for any other stored string.
		this.saveLanguageOption = System.Convert.ToBoolean( PlayerPrefs.GetString("saveLanguageOption") );
		
		
		if(this.saveLanguageOption == true &&  PlayerPrefs.HasKey("language")) 
		{
			
			
			this.saved_language = PlayerPrefs.GetString ("language") ;
			
			if(this.saved_language == "rus"){
				


				Application.LoadLevel ("MainMenu_mobile");
				
			} // if(this.saved_language == "rus")
			
			
			
			
			if(this.saved_language == "eng"){
				
				Application.LoadLevel ("MainMenu_mobile_eng");
				
			}// if(this.saved_language == "eng")
			
			
		} // if(this.saveLanguageOption == true &&  PlayerPrefs.HasKey("language")) 
	
	}// if(PlayerPrefs.HasKey("saveLanguageOption")
	


		if(this.saveLanguageOption == false){

			this.sign = GameObject.Find ("sign");
			this.sign2 = GameObject.Find ("sign2");


		} // if(this.saveLanguageOption == false)


	} // Start ()

	
	// Update is called once per frame
	void Update () {

		// If the preference was on but the saved code was neither "rus" nor "eng", no scene loads
		// and the signs were never looked up. In that case this branch is skipped and the signs
		// keep whatever was set in the inspector.
		if(this.saveLanguageOption == false){

			if(this.saveLanguageOptionNew == true){
			
						
			this.sign.renderer.enabled = true;
			this.sign2.renderer.enabled = true;

				} // if(this.saveLanguageOptionNew == true)
			
			if(this.saveLanguageOptionNew == false){
				
				
				this.sign.renderer.enabled = false;
				this.sign2.renderer.enabled = false;
				
			} // if(this.saveLanguageOptionNew == false)


		} // if(this.saveLanguageOption == false)




	} // Update()





} // public class 
