using UnityEngine;

[System.Serializable]
public class PlayerRail : MonoBehaviour {
	
	public PlayerMove player;
	
	// Use this for initialization
	public virtual void  Start (){
	
    }
	
	// Update is called once per frame
	public virtual void  Update (){
	
    }
    
    public virtual void MovePlayer(Vector3 pos){
        // Only z is kept, since PlayerMove follows z alone.
        pos.y = 0;
        pos.x = 0;
        player.targetPos = pos;
	}
	
	public virtual void  Main (){
	}
}
