using UnityEngine;

[System.Serializable]
public class InvisibleWalls : MonoBehaviour {

	// Use this for initialization
	public virtual void  Start (){
	
	}
	
	public virtual void  Main (){
	}
}
