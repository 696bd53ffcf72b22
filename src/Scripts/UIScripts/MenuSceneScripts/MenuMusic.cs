using UnityEngine;

// Music manager used in all gamer so it doesn't stop after loading a level
[System.Serializable]
public class MenuMusic : MonoBehaviour {
	
	 
	[System.NonSerialized]
	public static MenuMusic _instance;
	[System.NonSerialized]
	public static AudioSource music;
	
    /// <summary>
    /// The first instance persists across scenes and owns the static music source. Later copies
    /// destroy themselves.
    /// </summary>
    public void Awake(){
        if (_instance == null){
            _instance = this;
            DontDestroyOnLoad(gameObject);
			music = GetComponent(typeof(AudioSource)) as AudioSource;
        }else if (this != _instance){
            Destroy (gameObject);
		}
		// Plays only in MainMenu and only when not already playing, so returning to the menu does
		// not restart the track.
		if (Application.loadedLevelName == "MainMenu" && !music.isPlaying) music.Play();
    }
	
	public void audioOff(){
		audio.Stop ();
	}
	
	public void audioOn(){
		audio.Play ();
	}
	
	//Init values
	public void Main () {
	}
}
