using UnityEngine;

// Script for the flag in the team selection screen
[System.Serializable]
public class TeamFlagButton : MonoBehaviour {
	public TeamSelectPopup popup;
	
	public void Start () {
		// get popup or reference
		if (popup == null) popup = transform.parent.GetComponent(typeof(TeamSelectPopup)) as TeamSelectPopup;
	}
	
	public void OnClick () {
		// when clicked, sends itself as buttonPressed
		// needed to set the corresponding image when selected
		popup.buttonPressed = gameObject;
		// Down reads buttonPressed, so it must be set first.
		popup.Down();
	}
	
	//Init values
    public void Main () {
	}
}
