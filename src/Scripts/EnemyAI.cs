/*
 * Drives an enemy player that slides only along z to intercept the ball. When the ball is within
 * EnemyTeam.viewBallDistance along x and no cooldown is running, FixedUpdate predicts an intercept
 * point. Update walks toward that point, faces its heading or the ball, and starts a Cooldown that
 * freezes the prediction for EnemyTeam.calculationCooldown seconds. The static win, celebrate and
 * paused flags are shared by every enemy and set by Referee and ButtonPause.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyAI : MonoBehaviour {

    public GameObject ball;
	public Animator animCont;

	private bool cooldown = false;
	private Vector3 targetPos;
	
	private Vector3 targetLookDir;
	
	[System.NonSerialized]
	public static int win = 0;
	[System.NonSerialized]
	public static bool celebrate = false;
	private bool wasCelebrating = false;

    [System.NonSerialized]
    public static bool paused = false;
	
    public virtual void Awake() {
        if (ball == null)
            ball = GameObject.FindWithTag("SoccerBall");
        transform.Find("personaje").renderer.material.mainTexture = EnemyTeam.playerTextures;
    }
	
	public virtual void  FixedUpdate (){
        if (paused) return;
		// The celebration animation is switched only when the state changes, and ending it clears
		// the target so the player heads back to z 0.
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
		if(!cooldown) if(!(Mathf.Abs(transform.position.x - ball.transform.position.x) >= EnemyTeam.viewBallDistance)) CalculateTargetPos();
	}
	
	public virtual void Update (){
        if (paused) return;
        if (celebrate) return;
		if(!cooldown)
		if(!(Mathf.Abs(transform.position.x - ball.transform.position.x) >= EnemyTeam.viewBallDistance))
		if(!(transform.position.x <= ball.transform.position.x))
			StartCoroutine(Cooldown());
		else if(!(transform.position.x >= ball.transform.position.x)){
			float direction = targetPos.z - transform.position.z;
			// A target under 2 units away jumps 2 units to the other side; for example, target z 1
			// with the enemy at z 0 becomes -2.
			if(Mathf.Abs(direction) < 2)
				targetPos.z = transform.position.z - 2 * Mathf.Sign(direction);
			StartCoroutine(Cooldown());
		}
		
		
		// The 0.1 dead zone stops the player jittering around its target.
		if(Mathf.Abs(targetPos.z - transform.localPosition.z) > 0.1f){
			Vector3 direction = Mathf.Sign(targetPos.z - transform.localPosition.z) * Vector3.forward;
			transform.position = transform.position + direction * EnemyTeam.speed*Time.deltaTime;
			targetLookDir = direction;
			animCont.SetBool("running",true);
		}else{
			targetLookDir = ball.transform.position - transform.position;
			targetLookDir.y = 0;
			animCont.SetBool("running",false);
		}
		
		// Keeps the player within 3.5 of the centre line in z and turns it toward the ball.
		if(Mathf.Abs(transform.position.z) > 3.5f){
			Vector3 position = transform.position;
			position.z = Mathf.Sign(position.z) * 3.5f;
			transform.position = position;
			targetLookDir = ball.transform.position - transform.position;
			targetLookDir.y = 0;
		}
		
		// Turns at most 5 radians per second toward the look direction.
		Vector3 newDir = Vector3.RotateTowards(transform.forward,targetLookDir,5*Time.deltaTime,0f);
		transform.rotation = Quaternion.LookRotation(newDir);
	}
	
	public virtual void  CalculateTargetPos (){
		if(ball.rigidbody.velocity.sqrMagnitude < 0.05f)
			targetPos = ball.transform.position;
		else{
			float distanceToX=Mathf.Min(EnemyTeam.anticipateDistance,Mathf.Abs(transform.position.x - ball.transform.position.x));
			// This is the time for the ball to cover the x gap, capped at anticipateDistance, and
			// the target is where the ball will be at that time.
			float timeToX = distanceToX / Mathf.Abs(ball.rigidbody.velocity.x);
			targetPos = ball.transform.position + ball.rigidbody.velocity * timeToX;
			// A z past 3.5 is mirrored like a bounce off the limit; for example, 4.5 becomes 2.5.
			if(Mathf.Abs(targetPos.z) > 3.5f)
				targetPos.z=Mathf.Sign(targetPos.z) * (7-Mathf.Abs(targetPos.z));
		}
	}
	
	public virtual IEnumerator  Cooldown (){
		cooldown = true;
		yield return new WaitForSeconds(EnemyTeam.calculationCooldown);
		cooldown = false;
	}
	
	public virtual void  OnCollisionEnter ( Collision other   ){
		if(other.collider.CompareTag("SoccerBall")){
			Vector3 force = other.collider.transform.position - transform.position;
			force.y = 0;
			// Applies an impulse of EnemyTeam.attack at the contact point, horizontal and pointing
			// from the enemy to the ball.
			other.rigidbody.AddForceAtPosition(EnemyTeam.attack * force.normalized, other.contacts[0].point, ForceMode.Impulse);
		}
	}
	
	public virtual void  OnTriggerEnter ( Collider other   ){
	    if(other.CompareTag("SoccerBall"))
			animCont.SetTrigger("kick");
	}
	
	public virtual void  OnGUI (){
	
	}
	
	public virtual void  Main (){
	}
}
