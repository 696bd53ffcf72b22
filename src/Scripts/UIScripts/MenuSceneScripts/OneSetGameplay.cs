using UnityEngine;

[System.Serializable]
public class timeOptions {
	// used to create new time option
	public string timeAsText;
	public int seconds;
}

[System.Serializable]
public class OneSetGameplay : MonoBehaviour {

	public timeOptions[] options;
	public int timeSelected;
	public TextMesh timeText;

	/// <summary>
	/// Pushes the default choice at load, so Referee has a duration without a click.
	/// </summary>
	public void Start () {
			// set duration of the match on load to stay after quit
		Referee.matchDuration = options[timeSelected].seconds;
	}
	
	public void OnClick () {
		// when selected change the options
		timeSelected = (timeSelected + 1) % options.Length;
		timeText.text = options[timeSelected].timeAsText;
		Referee.matchDuration = options[timeSelected].seconds;
	}
	
	//Init values
    public void Main () {
		
	}
}
