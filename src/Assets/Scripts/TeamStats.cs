using UnityEngine;

[System.Serializable]
public class TeamStats : MonoBehaviour{
	// made static to be read by SetStats
	// not intended to be read elsewhere
	[System.NonSerialized]
	public static Team[] teamList;
	
	public void Start(){
	}
	
	// Get team data by name
	public static Team GetTeam(string t){
		for (int n=0;n<teamList.Length;n++){
			if (teamList[n].name == t){
				return teamList[n];
			}
		}
		return teamList[0];
	}
	
	//Init values
	public void Main () {
	}
		
}
