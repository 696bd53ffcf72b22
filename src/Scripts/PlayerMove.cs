/*
 * Moves the human player along z toward targetPos, which PlayerRail sets from the pointer, and
 * turns the player toward its heading or the ball. Its static win, celebrate and paused flags are
 * shared by every instance and set by Referee and ButtonPause. While celebrating, only the
 * animation changes.
 */
using UnityEngine;

[System.Serializable]
public class PlayerMove : MonoBehaviour {
    /// <summary>
    /// Only z is used, because PlayerRail zeroes x and y.
    /// </summary>
    [HideInInspector]
	public Vector3 targetPos;
    
    public GameObject ball;
	public Animator animCont;
	private Vector3 targetLookDir;
	
	[System.NonSerialized]
	public static int win = 0;
	[System.NonSerialized]
	public static bool celebrate = false;
	private bool wasCelebrating = false;

    [System.NonSerialized]
    public static bool paused = false;
    
    public virtual void Awake() {
        transform.Find("personaje").renderer.material.mainTexture = PlayerTeam.playerTextures;
    }

	public virtual void Update (){
        if (paused) return;
		// Animator parameters are set once when a celebration starts or stops, and stopping also
		// sends the player back to z 0.
		if(celebrate && !wasCelebrating){
			animCont.SetFloat("win",win);
			animCont.SetBool("celebrate",true);
			wasCelebrating = true;
		}else if(!celebrate && wasCelebrating){
			animCont.SetFloat("win",0);
			animCont.SetBool("celebrate",false);
			wasCelebrating = false;
			targetPos = Vector3.zero;
		}
	    // This check comes after the animation switch, so the celebration still starts before
	    // movement halts.
	    if(celebrate)
			return;
		// Keeps a 0.1 dead zone, and unlike EnemyAI there is no z clamp.
		if(Mathf.Abs(targetPos.z - transform.localPosition.z) > 0.1f){
			Vector3 direction = Mathf.Sign(targetPos.z - transform.localPosition.z) * Vector3.forward;
			transform.position = transform.position + direction * PlayerTeam.speed*Time.deltaTime;
			targetLookDir = direction;
			animCont.SetBool("running",true);
		}else{
			targetLookDir = ball.transform.position - transform.position;
			targetLookDir.y = 0;
			animCont.SetBool("running",false);
		}
		
		Vector3 newDir = Vector3.RotateTowards(transform.forward,targetLookDir,5*Time.deltaTime,0f);
		transform.rotation = Quaternion.LookRotation(newDir);
	}
	
	public virtual void  OnTriggerEnter ( Collider other   ){
	    if(other.CompareTag("SoccerBall"))
			animCont.SetTrigger("kick");
	}
	
	public virtual void  OnCollisionEnter ( Collision other   ){
		if(other.collider.CompareTag("SoccerBall")){
			Vector3 force = other.collider.transform.position - transform.position;
			force.y = 0;
			other.rigidbody.AddForceAtPosition(PlayerTeam.attack * force.normalized, other.contacts[0].point, ForceMode.Impulse);
		}
	}
	
	public virtual void  Main (){
	}
}
