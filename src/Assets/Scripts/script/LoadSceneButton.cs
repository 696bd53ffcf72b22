/*
 * Click handler that quits the application when quitGame is set, otherwise loads the scene named
 * sceneName.
 */
using UnityEngine;

[System.Serializable]
public class LoadSceneButton : MonoBehaviour {

	public string sceneName;
	public bool quitGame;
	
	// Use this for initialization
	public void Start () {
	}
	
	public void OnClick () {
		if (quitGame) Application.Quit();
		else Application.LoadLevel(sceneName);
	}
	
	//Init values
    public void Main () {
		
	}
}
