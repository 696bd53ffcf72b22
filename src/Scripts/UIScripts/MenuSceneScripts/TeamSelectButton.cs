using UnityEngine;
[System.Serializable]
public class TeamSelectButton : MonoBehaviour {
	[HideInInspector]
	public Team thisTeam;
	public string teamName;
	
	public void Awake(){
		// get team if not empty name
		if (teamName.Length > 2){
			thisTeam = TeamStats.GetTeam(teamName);
		} 
	}
	public void OnClick(){
		// send message to choose button
		transform.parent.SendMessage ("Clicked", gameObject, SendMessageOptions.DontRequireReceiver);
	}
	//Init values
    public void Main () {
	}
}
