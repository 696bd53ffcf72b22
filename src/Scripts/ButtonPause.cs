/*
 * Toggles the pause menu when PlayerInput sends OnClick. Pausing clears the game flag, pauses both
 * sides and freezes the ball by storing its velocity, disabling BallController and making the ball
 * kinematic. Resuming undoes these steps. The ball and the stored velocity are static, so every
 * instance shares them.
 */
using UnityEngine;

[System.Serializable]
public class ButtonPause : MonoBehaviour {
	[System.NonSerialized]
	static private Vector3 ballVelocityBackup;
	
	[System.NonSerialized]
	public static GameObject ball;
	public GameObject pauseMenu;
	public SpriteRenderer button;
	
	//I have no idea why I need to do this
	//but if I don't do this, static variable isn't Initialized
	//so if you know why...
	[System.NonSerialized]
	static public bool pauseEnabled = true;
	
	public virtual void  Awake (){
		if(ball == null)
			ball = GameObject.FindWithTag("SoccerBall");
		if(pauseMenu == null)
			pauseMenu = GameObject.FindWithTag("PauseMenu");
		if(button == null)
			button = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
	}
	
	public virtual void  OnClick (){
		if(!pauseEnabled) return;
		if(!pauseMenu.activeSelf){
			Referee.gameIsActive = false;
			EnemyAI.paused = true;
			PlayerMove.paused = true;
			FreezeBall();
			pauseMenu.SetActive(true);
		}else{
			UnFreezeBall();
			pauseMenu.SetActive(false);
		}
	}
	
	public virtual void  FixedUpdate (){
		// Keeps the button sprite visible only while pausing is allowed.
		if(pauseEnabled != button.enabled)
			button.enabled = pauseEnabled;
	}
	
	public virtual void  FreezeBall (){
		ballVelocityBackup = ball.rigidbody.velocity;
		ball.rigidbody.velocity = Vector3.zero;
		((BallController)ball.GetComponent(typeof(BallController))).enabled = false;
		ball.rigidbody.isKinematic = true;
	}
	
	public virtual void  UnFreezeBall (){
		// Kinematic must be cleared first, or the force below would not act on the ball.
		ball.rigidbody.isKinematic = false;
		Referee.gameIsActive = true;
		EnemyAI.paused = false;
		PlayerMove.paused = false;
		// The ball was frozen at zero velocity, so this velocity change brings back the stored
		// velocity.
		ball.rigidbody.AddForce(ballVelocityBackup,ForceMode.VelocityChange);
		((BallController)ball.GetComponent(typeof(BallController))).enabled = true;
	}
	
	public virtual void  Main (){
	}
}
