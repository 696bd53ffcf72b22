using UnityEngine;

[System.Serializable]
public class TeamSelectParent : MonoBehaviour {
	
	public GameObject highlight;
	public GameObject highlighted;
	public Team selectedTeam;
	
	public void Start () {
		// get the team stats from the highlighted team button
		selectedTeam = (highlighted.GetComponent(typeof(TeamSelectButton)) as TeamSelectButton).thisTeam;
	}
	
	public void Clicked(GameObject button){
		// if a team is clicked move highlight to the clicked team
		// only moves if another team was clicked
		if (highlighted != button){
			// The highlight sits one unit along z from the button.
			highlight.transform.position = button.transform.position + Vector3.forward;
			highlighted = button;
			selectedTeam = (button.GetComponent(typeof(TeamSelectButton)) as TeamSelectButton).thisTeam;
		}
	}
	
	//Init values
    public void Main () {
	}
}
