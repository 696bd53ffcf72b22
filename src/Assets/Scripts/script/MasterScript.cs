/*
 * Keeps one persistent management object across scene loads and holds public per-player stat
 * arrays.
 */
using UnityEngine;

[System.Serializable]
public class MasterScript : MonoBehaviour {
		
	
	public int[] shotPrecision;
	public int[] passPrecision;
	public int[] possesion;
	public int[] speed;
	
	public int[] intercept;
	public int[] tackle;
	public int[] fairPlay;
	
	public float[] pos;
	public int[] statcards;
	

	// Use this for initialization
	public void Awake () {

		// If more than one object has the Management tag, this one is destroyed.
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Management");
	    if (objs.Length > 1)
	        Destroy(transform.gameObject);
	    
	   
	    DontDestroyOnLoad(transform.gameObject);
		
	}
	
	
	public void Start () {
		

	
	}
	
	
	//Update
	public void Update () {
		

	}
	
	
	//Init values
    public void Main () {
		
	}
	
}
