/*
 * Aims the camera each physics step at centerPosition plus the ball position scaled per axis; for
 * example, influence (0.5,0,0) with the ball at x 4 shifts the aim 2 units along x.
 */
using UnityEngine;

[System.Serializable]
public class CamLookAtBall : MonoBehaviour {
    public Transform ball;
    public Vector3 ballPositionInfluence;
    public Vector3 centerPosition;
    
    public virtual void  Awake (){
        if(ball == null)
            ball = GameObject.FindWithTag("SoccerBall").transform;
    }
	
	public virtual void  FixedUpdate (){
	    Vector3 target = centerPosition + Vector3.Scale(ball.position,ballPositionInfluence);
        transform.LookAt(target);
	}
	
	public virtual void  Main (){
	}
}
