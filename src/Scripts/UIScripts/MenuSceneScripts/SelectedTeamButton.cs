using UnityEngine;

// Script for the button behind the flag on the popup menu when no team is selected
[System.Serializable]
public class SelectedTeamButton : MonoBehaviour {

	public TeamSelectPopup popup;
	public string teamName;

	public void Start () {
	}
	
	/// <summary>
	/// The popup has to know which flag opened it so that Down updates that flag.
	/// </summary>
	public void OnClick () {
		// sets itself as master for the popup menu
		popup.master = gameObject;
		popup.Pop();
	}
	
	//Init values
    public void Main () {
	}
}
