/*
 * Runs a charged super shot: AddCharge builds charges, StartSuper freezes play, parks the ball
 * beside the player nearest it on x and shows a swinging aim arrow, then Update swings the arrow
 * and counts down until a tap or timeout starts Kick. Kick restores play, fires the ball along the
 * arrow and lifts the ball's speed cap for a moment. The freeze is shared through static flags on
 * Referee, PlayerMove and EnemyAI.
 */
using UnityEngine;
using System.Collections;

// used for superShotButton for both players and CPU
[System.Serializable]
public class SuperShotButton : MonoBehaviour {
	public GameObject[] players;
	public GameObject ball;
	public GameObject superShootArrow;
	public float arrowRotSpeed = 30;
	public float arrowMaxAngle = 80;
	private float angle;
	public float kickForce;
	public ForceMode kickForceMode;
	
	public GameObject enableInput;
	public float kickTimeOut = 3;
	private float kickTimer;
	
	public Animator animCont;
	public bool superShotCharged;
	
	private int kickCharges;
	public int kickChargesNeeded = 10;
	
	public void Awake (){
		if (ball == null) ball = GameObject.FindWithTag("SoccerBall");
		if (animCont == null) animCont = GetComponent(typeof(Animator)) as Animator;
		kickTimer = kickTimeOut;
		kickCharges = 0;
	}
	
	/// <summary>
	/// With kickChargesNeeded at 10, calls 1 to 10 raise kickCharges to 10 and the 11th call sets
	/// superShotCharged; StartSuper resets both.
	/// </summary>
	public void AddCharge(){
		if (kickCharges < kickChargesNeeded) kickCharges++;
		else superShotCharged = true;
	}
	
	public IEnumerator StartSuper(){
		if (!Referee.gameIsActive || !superShotCharged) yield break;
		superShotCharged = false;
		kickCharges = 0;
		
		audio.Play();
		
		// Picks the player closest to the ball on the x axis only, starting from a bound of 1000.
		float distance = 1000;
		GameObject ply = null;
		for (int n=0;n<players.Length;n++){
			if (GetDistance(players[n].transform,ball.transform) < distance){
				ply = players[n];
				distance = GetDistance(players[n].transform,ball.transform);
			}
		}
		
		Referee.gameIsActive = false;
		PlayerMove.paused = true;
		EnemyAI.paused = true;
		(ball.GetComponent(typeof(BallController)) as BallController).enabled = false;
		
		Vector3 ballPos = ball.transform.position;
		ballPos.x = ply.transform.position.x + 0.7f;
		ballPos.z = ply.transform.position.z;
		ball.transform.position = ballPos;
		// Kinematic keeps physics from moving the ball until Kick releases it.
		ball.rigidbody.isKinematic = true;
		superShootArrow.transform.position = ply.transform.position;
		angle = Random.Range(-arrowMaxAngle,arrowMaxAngle);
		kickTimer = kickTimeOut;
		superShootArrow.SetActive(true);
		
		// The input prompt appears 0.2 s later and the countdown restarts then, so the player gets
		// the full kickTimeOut.
		yield return new WaitForSeconds(0.2f);
		enableInput.SetActive(true);
		kickTimer = kickTimeOut;
		
	}
	
	public float GetDistance(Transform t1,Transform t2){
		return Mathf.Abs(t1.position.x - t2.position.x);
	}
	
	public void FixedUpdate(){
		// The animator's ready flag is on only while play runs and a shot is charged.
		animCont.SetBool("ready",Referee.gameIsActive && superShotCharged);
	}
	
	public void Update (){
		
		if (superShootArrow.activeSelf){
			angle += arrowRotSpeed * Time.deltaTime;
			// Checking the direction as well as the bound flips the speed once per overshoot
			// instead of every frame the angle stays past it.
			if (angle >= arrowMaxAngle && arrowRotSpeed > 0){
				arrowRotSpeed = -Mathf.Abs(arrowRotSpeed);
			}
			if (angle <= -arrowMaxAngle && arrowRotSpeed < 0){
				arrowRotSpeed = Mathf.Abs(arrowRotSpeed);
			}
			Vector3 arrowRot = superShootArrow.transform.rotation.eulerAngles;
			arrowRot.y = angle;
			superShootArrow.transform.rotation = Quaternion.Euler(arrowRot);
			kickTimer -= Time.deltaTime;
			// Kick hides the arrow before its first yield, so this block stops running from the
			// next frame.
			if (kickTimer <= 0){
				StartCoroutine(Kick());
			}
			(enableInput.GetComponent(typeof(TextMesh)) as TextMesh).text = "Tap to shoot now!  " + kickTimer.ToString("F2");
			
			if (Input.GetMouseButtonDown(0) && enableInput.activeSelf){
				StartCoroutine(Kick());
			}
		}
		
	}
	
	public IEnumerator Kick(){
		
		audio.Stop();
		ball.rigidbody.isKinematic = false;
		Referee.gameIsActive = true;
		PlayerMove.paused = false;
		EnemyAI.paused = false;
		enableInput.SetActive(false);
		// Force runs along the arrow's local right axis, so its swung yaw sets the shot direction.
		ball.rigidbody.AddForce(superShootArrow.transform.right * kickForce,kickForceMode);
		superShootArrow.SetActive(false);
		(ball.GetComponent(typeof(BallController)) as BallController).maxSpeedLimitEnabled = false;
		(ball.GetComponent(typeof(BallController)) as BallController).enabled = true;
		
		// add enableMaxSpeedLimit again in BallController
		yield return new WaitForSeconds(0.8f);
		(ball.GetComponent(typeof(BallController)) as BallController).maxSpeedLimitEnabled = true;
		
	}
	
	//Init values
	public void Main () {
	}
	
}
