using UnityEngine;

[System.Serializable]
public class BattleGUI : MonoBehaviour {

	
		public GUISkin myGUISkin;
		
		bool ended;
		string winName;
		
		public Texture pauseTex;								// texture for the pause button
		public Rect pauseRect;									// pause button rectangle. gets resized in Start by screen width/height
		public Rect resumeRect;									// contine button rectangle. gets resized in Start by screen width/height
		private Rect goToMenuRect;
		private Rect exitRect;
		
		public Rect victoryRect;
	
		// Use this for initialization and also resize button rectangles by screen width/height
		public void Start () {
			ended = false;
			// Rect fields hold fractions of the screen in the inspector. Start turns them into
			// pixels.
			pauseRect.x = pauseRect.x * Screen.width;
			pauseRect.y = pauseRect.y * Screen.height;
			pauseRect.width = pauseRect.width * Screen.width;
			// Height uses Screen.width like the width does, so equal fractions give a square pause
			// button.
			pauseRect.height = pauseRect.height * Screen.width;
			resumeRect.x = resumeRect.x * Screen.width;
			resumeRect.y = resumeRect.y * Screen.height;
			resumeRect.width = resumeRect.width * Screen.width;
			resumeRect.height = resumeRect.height * Screen.height;
			
			// The menu and exit buttons stack below resume with a gap of 2.5% of the screen
			// height, for example 27 px at 1080 high.
			goToMenuRect = resumeRect;
			goToMenuRect.y += resumeRect.height + 0.025f*Screen.height;
			exitRect = goToMenuRect;
			exitRect.y += resumeRect.height + 0.025f*Screen.height;
			
			victoryRect.x = victoryRect.x * Screen.width;
			victoryRect.y = victoryRect.y * Screen.height;
			victoryRect.width = victoryRect.width * Screen.width;
			victoryRect.height = victoryRect.height * Screen.height;
		}
	
		// Update is called once per frame
		public void Update () {
		
		}

		public void EndMatch(string winner){
			winName = winner;
			ended = true;
			Debug.Log("finished, winner is "+winner);
		}
		
		public void GoToMenu(){
			Application.LoadLevel("MainMenu");
			Destroy(gameObject);
		}
		
		public void OnGUI(){
			GUI.skin = myGUISkin;
			
			// if game ended show rematch and back to menu / exit botton
			if (ended){
				GUI.Label(victoryRect,"The winner is "+winName);
				if (GUI.Button(resumeRect,"Rematch")){
					// Rematch reloads the current scene.
					Application.LoadLevel(Application.loadedLevel);
					Destroy(this.gameObject);
				}
				if (GUI.Button(goToMenuRect,"Go to menu")) GoToMenu();
				if (GUI.Button(exitRect,"Exit game")) Application.Quit();
			}
			
			// else...
			else{
				// A timeScale of 0 is the paused state. Continue sets it back to 1.
				if (Time.timeScale == 0){
					// if paused, show corresponding buttons
					if (GUI.Button(resumeRect,"Continue")) Time.timeScale = 1;
					if (GUI.Button(goToMenuRect,"Go to menu")) GoToMenu();
					if (GUI.Button(exitRect,"Exit game")) Application.Quit();
				}
				else{
					// else show pause botton
					GUI.DrawTexture(pauseRect, pauseTex);
					if (GUI.Button(pauseRect, "", myGUISkin.customStyles[0])) Time.timeScale = 0;
				}
			}
		}
		
		//Init values
		public void Main () {
		}
	
}
