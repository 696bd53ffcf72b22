/*
 * Management screen drawn with immediate-mode GUI: Start turns fractional rects into pixels, and
 * OnGUI draws Back and Next Match buttons that load scenes, plus four numbered boxes.
 */
using UnityEngine;

[System.Serializable]
public class ManagementGUI : MonoBehaviour {
	
	public GUISkin gSkin;
	
	/// <summary>
	/// Scale factors used by Start; Main sets them to the screen size, and they must hold the
	/// wanted size before Start runs.
	/// </summary>
	public float sWidth;
	public float sHeight;
	
	public Rect rectBack;
	public Rect rectNext;
	
	public Rect rectPlayer1;
	public Rect rectPlayer2;
	
	public Rect rectPlayer3;
	public Rect rectPlayer4;
	

	public void Start () {
		
		// Each rect is scaled in place, e.g. rectBack.x 0.1 with sWidth 800 becomes 80; running
		// Start again would scale it a second time.
		rectBack.x = rectBack.x * sWidth;
		rectBack.y = rectBack.y * sHeight;
		rectBack.width = rectBack.width * sWidth;
		rectBack.height = rectBack.height * sHeight;
		
		rectNext.x = rectNext.x * sWidth;
		rectNext.y = rectNext.y * sHeight;
		rectNext.width = rectNext.width * sWidth;
		rectNext.height = rectNext.height * sHeight;
		
		rectPlayer1.x = rectPlayer1.x * sWidth;
		rectPlayer1.y = rectPlayer1.y * sHeight;
		rectPlayer1.width = rectPlayer1.width * sWidth;
		rectPlayer1.height = rectPlayer1.height * sHeight;
		
		rectPlayer2.x = rectPlayer2.x * sWidth;
		rectPlayer2.y = rectPlayer2.y * sHeight;
		rectPlayer2.width = rectPlayer2.width * sWidth;
		rectPlayer2.height = rectPlayer2.height * sHeight;
		
		rectPlayer3.x = rectPlayer3.x * sWidth;
		rectPlayer3.y = rectPlayer3.y * sHeight;
		rectPlayer3.width = rectPlayer3.width * sWidth;
		rectPlayer3.height = rectPlayer3.height * sHeight;
		
		rectPlayer4.x = rectPlayer4.x * sWidth;
		rectPlayer4.y = rectPlayer4.y * sHeight;
		rectPlayer4.width = rectPlayer4.width * sWidth;
		rectPlayer4.height = rectPlayer4.height * sHeight;

	}
	
	public void OnGUI () {
		
		// The skin is applied only when assigned; otherwise the current GUI skin stays.
		if (gSkin)
			GUI.skin = gSkin;
		
		if (GUI.Button(rectBack,"Back"))
			Application.LoadLevel("MainMenu");
		
		if (GUI.Button(rectNext,"Next Match"))
			Application.LoadLevel("partido");
		
		GUI.Box(rectPlayer1,"1");
		GUI.Box(rectPlayer2,"2");
		
		GUI.Box(rectPlayer3,"3");
			
		GUI.Box(rectPlayer4,"4");
		
	}
	
	//Init values
    public void Main () {
		
		sWidth = Screen.width;
		sHeight = Screen.height;

	}
	
}
