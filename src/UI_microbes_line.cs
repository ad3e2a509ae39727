/*
 * Draws two bars with immediate-mode GUI on every OnGUI call. The microbes bar's width follows
 * microbesLine, which microbesLeft lowers and Update clamps to the range 0 to 100; the other
 * widths are fixed.
 */
using UnityEngine;

public class UI_microbes_line : MonoBehaviour
{
   
   //Declare variables and objects
   public Texture2D imagePattern_m = null;
   public Texture2D imagePattern_m_bottom = null;
   public Texture2D imagePattern_h = null;
   public Texture2D imagePattern_h_bottom = null;
   
   public float microbesLine = 100;
	public float modifySize = 4;

   public Rect position_m_bottom = new Rect(150, 7.2f, 100, 39);
   public Rect position_m = new Rect(150, -0.2f, 100, 17);
   public Rect position_h_bottom = new Rect(700, 7.2f, 100, 39);
   public Rect position_h = new Rect(700, -0.2f, 100, 17);

	void OnGUI() {

	       //Check if variable value contains image file
	       if (imagePattern_m != null && imagePattern_h != null && imagePattern_m_bottom != null && imagePattern_h_bottom != null) {
	           // The backing widths are constants: 120 * 3.5 = 420 px and 48 * 3.5 = 168 px.
	           position_m_bottom.width = 120 * 3.5f;
	           GUI.DrawTexture(position_m_bottom, imagePattern_m_bottom);
	           // For example, 100 * 4 gives a 400 px bar when full, 50 * 4 gives 200 px, and 0
	           // hides it.
	           position_m.width = microbesLine * modifySize;
	           GUI.DrawTexture(position_m, imagePattern_m);
	           
	           position_h_bottom.width = 48 * 3.5f;
	           GUI.DrawTexture(position_h_bottom, imagePattern_h_bottom);
	           position_h.width = 120;
	           GUI.DrawTexture(position_h, imagePattern_h);

	       }       

	    }

	public void microbesLeft(float microbesLeftCount){
		// Nothing is clamped here, and a negative argument raises the line; Update brings it back
		// into range.
		microbesLine = microbesLine - microbesLeftCount;
	}
	// Use this for initialization
	void Start(){
	}
	
	// Update is called once per frame
	void Update(){
		if (microbesLine < 0){
			microbesLine = 0;
		}
		else if (microbesLine > 100){
			microbesLine = 100;
		}
		
	}
}
