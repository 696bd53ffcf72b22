using UnityEngine;

[System.Serializable]
public class ButtonCredits : MonoBehaviour {
	
	public bool show = true;
	public Animator cred;
	
	// Use this for initialization
	public void Start () {
	}
	
	/// <summary>
	/// Each click sets the show trigger on the credits animator.
	/// </summary>
	public void OnClick () {
		cred.SetTrigger("show");
	}
	
	//Init values
    public void Main () {	
	}
}
