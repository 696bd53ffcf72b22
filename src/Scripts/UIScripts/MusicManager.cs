/*
 * Keeps a single music object alive across scene loads; the first instance becomes _instance and
 * is kept, and later copies destroy themselves.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class MusicManager : MonoBehaviour {
    
    [System.NonSerialized]
	public static MusicManager _instance;
   
    public AudioClip menuSong;
	public AudioClip gameplaySong;
	public AudioClip winSong;
	public AudioClip defeatSong;
	
    public void Awake(){
        if (_instance == null)
		{
			// The static field outlives scene loads, so later scenes see it set.
			_instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if (this != _instance)
	    	Destroy (gameObject);
    }
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	 //Init values
	 public void Main () {
	}
}
