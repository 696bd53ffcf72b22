/*
 * Keeps the match ball's speed between a floor and a ceiling, kicks it off diagonally in a random
 * direction, plays sounds on hits, charges the super shot when the human player touches it and
 * reports goals to the Referee. Referee later re-enables the collider that is disabled here.
 */
using UnityEngine;

[System.Serializable]
public class BallController : MonoBehaviour {
	//Ball Speed
    public float minSpeed = 2;
    private float sqrMinSpeed;

    public float maxSpeed = 10;
    private float sqrMaxSpeed;
	
	public Referee referee;
	
	public AudioSource whistleSound;
	public AudioSource kickSound;
	
	public bool maxSpeedLimitEnabled = true;
	private bool lastKickWasPlayer;
	
	public SuperShotButton superShot;
	
	public virtual void  Start (){
		// Squared limits let FixedUpdate compare against sqrMagnitude without a square root; for
		// example, maxSpeed 10 gives 100.
		sqrMaxSpeed = maxSpeed*maxSpeed;
		sqrMinSpeed = minSpeed*minSpeed;
		if(referee == null)
			referee = (Referee)Camera.main.GetComponent(typeof(Referee));
	}
	
	public virtual void  InitialKick (){
		// Random.Range(0,2) yields 0 or 1, so x and z are each -1 or 1, and the ball starts moving
		// diagonally with a speed change of 2 on both axes.
		int x = 2*Random.Range(0,2)-1;
		int z = 2*Random.Range(0,2)-1;
		rigidbody.AddForce(Vector3.right*x*2,ForceMode.VelocityChange);
		rigidbody.AddForce(Vector3.forward*z*2,ForceMode.VelocityChange);
		whistleSound.Play();
    }
	
	public virtual void  FixedUpdate (){
		float sqrSpeed = rigidbody.velocity.sqrMagnitude;
		if(sqrSpeed > sqrMaxSpeed && maxSpeedLimitEnabled){
			rigidbody.velocity = rigidbody.velocity.normalized * maxSpeed;
			
		}else if(sqrSpeed < sqrMinSpeed){
			// The push follows the current heading, so a ball at rest gets no push.
			rigidbody.AddForce(rigidbody.velocity * minSpeed);
		}
	}
	
	public virtual void  OnCollisionEnter ( Collision other   ){
		if(other.collider.CompareTag("Goal")){
			other.rigidbody.AddForce(2 * Vector3.up);
			kickSound.Play();
		}else if(other.collider.CompareTag("Player")){
			kickSound.Play();
			// Enemies also carry the Player tag, so only the object named Player charges the super
			// shot.
			lastKickWasPlayer = other.collider.name == "Player";
			if(lastKickWasPlayer)
				superShot.AddCharge();
		}
	}
	
	public virtual void  OnTriggerEnter ( Collider other   ){
		if(other.CompareTag("Goal") && Referee.gameIsActive){
			if(other.name == "GoalPlayer")
				referee.GoalAgainstPlayer();
			else
				referee.GoalAgainstEnemy();
			// Disabling the collider stops a second goal trigger until Referee's reset turns it
			// back on.
			collider.enabled = false;
		}
	}
	
	public virtual void  Main (){
	}
}
