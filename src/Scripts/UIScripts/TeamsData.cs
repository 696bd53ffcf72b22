using UnityEngine;

[System.Serializable]
public class TeamsData : MonoBehaviour {

	public Team[] teamData;
	
	public void Start () {
		// GetTeam reads this static list, so this must run before any lookup.
		TeamStats.teamList = teamData;
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	//Init values
    public void Main () {
	}
}
