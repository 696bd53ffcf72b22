using UnityEngine;

[System.Serializable]
public class StartMatch : MonoBehaviour {
	public SelectedTeamButton teamEnem;
	public SelectedTeamButton teamPlay;
	// loading text to enable once the match is loading
	public GameObject loadingText;
	public string sceneName;
	
	public void Start () {
		// Restarts the menu music that OnClick stopped before a match.
		if(!MenuMusic.music.isPlaying) MenuMusic.music.Play();
	}
	
	public void OnClick () {
		// This only logs. The lookups still run, and GetTeam returns the first team when no name
		// matches.
		if (teamPlay.teamName == null || teamEnem.teamName == null) Debug.Log("Error, no team selected for both teams");
		// set the stats for the selected team
		PlayerTeam.SetStats(TeamStats.GetTeam(teamPlay.teamName));
		EnemyTeam.SetStats(TeamStats.GetTeam(teamEnem.teamName));
		
		// if exists stop music so it doesn't keep playing until next scene loads
		if (MenuMusic.music != null)
			MenuMusic.music.Stop();
			
		// enable loadingText so user knows it will load the match next
		loadingText.SetActive(true);
		Application.LoadLevel(sceneName);
	}
	
	//Init values
    public void Main () {
		
	}
}
