using UnityEngine;

[System.Serializable]
public class saves : MonoBehaviour {
	

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	//Init values
    public void Main () {
		
	}
}
