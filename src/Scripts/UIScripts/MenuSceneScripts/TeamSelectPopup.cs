using UnityEngine;
[System.Serializable]
public class TeamSelectPopup : MonoBehaviour {
	

	public Animator anim; 			// animator for the menu popping up
	public GameObject master;		// master button
	public GameObject buttonPressed;// button to for setting the master image
	
	public void Start () {
		// gets animator
		if (anim == null) anim = GetComponent(typeof(Animator)) as Animator;
	}
	
	public void Pop(){
		// play up animation
		anim.SetTrigger("Up");
	}
	
	/// <summary>
	/// master and buttonPressed must both be set first. The pressed object's name becomes the team
	/// name, so it must match a Team name for GetTeam.
	/// </summary>
	public void Down(){
		// sets master image using the clicked team button image
		(master.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = (buttonPressed.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite;
		// also sets master's team name
		(master.GetComponent(typeof(SelectedTeamButton)) as SelectedTeamButton).teamName = buttonPressed.name;
		// plays down animation
		anim.SetTrigger("Down");
	}
	
	//Init values
	public void Main () {
	}
}
