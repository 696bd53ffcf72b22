/*
 * Sets both teams from named entries, with GetTeam falling back to the first list entry if a name
 * is missing, then loads Tutorial.
 */
using UnityEngine;

[System.Serializable]
public class LoadTutorial : MonoBehaviour {

	public void Start () {
	}
	
	public void OnClick () {
		PlayerTeam.SetStats(TeamStats.GetTeam("Brasil"));
		EnemyTeam.SetStats(TeamStats.GetTeam("Argentina"));
		Application.LoadLevel("Tutorial");
	}

	//Init values
    public void Main () {
	}
}
