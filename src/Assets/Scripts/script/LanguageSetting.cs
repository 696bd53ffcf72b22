using UnityEngine;

[System.Serializable]
public class LanguageSetting : MonoBehaviour {
	// if use Japanese, sets a bool to read in other scripts that use language setting
	
	[System.NonSerialized]
	public static bool Japanese;
	public bool useJapanese;
	// Use this for initialization
	public void Awake () {
		// Set in Awake so that Translate can read it in its Start.
		Japanese = useJapanese;
	}
	
	// Update is called once per frame
	public void Update () {
	}
	
	//Init values
	public void Main () {
	}
}
