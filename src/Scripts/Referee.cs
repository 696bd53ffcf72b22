/*
 * Runs the match. Awake resets the shared flags and shows the team names, StartMatch starts the
 * clock and kicks off after one second, and FixedUpdate advances a 90-minute game clock. Goals
 * reported by BallController update the score and run WaitAndReset, which celebrates, rebuilds the
 * goal, recentres the ball and kicks off again. When the clock reaches 90:00, EndMatch picks the
 * win or loss ending and shows the end menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Referee : MonoBehaviour {
	public int scorePlayer = 0;
	public int scoreEnemy = 0;
	
	public TextMesh scorePlayerMesh;
	public TextMesh scoreEnemyMesh;
	public TextMesh namePlayerMesh;
	public TextMesh nameEnemyMesh;
	
	public GameObject goalObject;
	public GameObject goalPrefab;
	
	[System.NonSerialized]
	public static GameObject ball;

	public float waitAfterGoal = 3;
	public ParticleSystem confeti;
	
	[System.NonSerialized]
	public static float matchDuration = 120;
	private float secondStep;
	
	private bool clockRunning = false;
	private float matchClock;
	public TextMesh timeMesh;
	
	[System.NonSerialized]
	public static bool gameIsActive;
	
	[System.NonSerialized]
	public static bool matchEnded;
	public GameObject matchEndMenu;
	public TextMesh endText;
	
	public AudioSource matchMusic;
	public AudioSource endMusic;
	public AudioClip winAudio;
	public AudioClip loseAudio;
	
	public virtual void  Awake (){
		if(ball == null)
			ball = GameObject.FindWithTag("SoccerBall");
		confeti.enableEmission=false;
		matchEnded = false;
		// The clock's 90 game minutes are 5400 seconds spread over matchDuration real seconds; for
		// example, 120 gives 45 game seconds per real second.
		secondStep = 5400/matchDuration;
		PlayerMove.celebrate = false;
		EnemyAI.celebrate = false;
		namePlayerMesh.text = PlayerTeam.name;
		nameEnemyMesh.text = EnemyTeam.name;
	}
	
	public virtual void  Start (){
		StartCoroutine(StartMatch());
	}

	public virtual IEnumerator StartMatch (){
		yield return new WaitForSeconds(1);
		clockRunning = true;
		gameIsActive = true;
		EnemyAI.paused = false;
		PlayerMove.paused = false;
		((BallController)ball.GetComponent(typeof(BallController))).InitialKick();
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  FixedUpdate (){
		if(clockRunning && gameIsActive){
			// The clock stops while paused or during a goal reset, since each of these clears one
			// of the flags.
			matchClock += secondStep*Time.fixedDeltaTime;
			// The cast applies before the division; for example, 125.7 gives 2 minutes and 5
			// seconds, shown as 02:05.
			int minutes = (int)matchClock / 60;
			int seconds = (int)matchClock % 60;
			timeMesh.text = TwoDigits(minutes) + ":" + TwoDigits(seconds);
		}
		// matchEnded makes this fire only once, and the clock is clamped to 90:00.
		if(matchClock >= 90*60 && !matchEnded){
			matchClock = 90*60;
			timeMesh.text = "90:00";
			StartCoroutine(EndMatch());
		}
	}
	
	public virtual void  GoalAgainstPlayer (){
		// The win signs pick each side's celebration animation.
		PlayerMove.win = -1;
		EnemyAI.win = 1;
		scoreEnemy++;
		scoreEnemyMesh.text = "" + scoreEnemy;
		StartCoroutine(WaitAndReset());
	}
	
	public virtual void  GoalAgainstEnemy (){
		PlayerMove.win = 1;
		EnemyAI.win = -1;
		scorePlayer++;
		scorePlayerMesh.text = "" + scorePlayer;
		StartCoroutine(WaitAndReset());
	}
	
	public virtual IEnumerator  WaitAndReset (){
		PlayerMove.celebrate = true;
		EnemyAI.celebrate = true;
		confeti.enableEmission = true;
		yield return new WaitForSeconds(waitAfterGoal);
		confeti.enableEmission = false;
		EnemyAI.celebrate = false;
		PlayerMove.celebrate = false;
		// Spawns a copy of goalObject at each child of goalPrefab, matching that child's scale.
		foreach(Transform child in goalPrefab.transform){
			GameObject newGoal = (GameObject)GameObject.Instantiate(goalObject,child.position , child.rotation);
			newGoal.transform.localScale = child.localScale;
		}
		foreach(Transform child in goalObject.transform){
			child.rigidbody.velocity = Vector3.zero;
		}
		ball.rigidbody.velocity = Vector3.zero;
		ball.transform.localPosition = Vector3.zero;
		// Stopping the game keeps BallController from scoring again during the reset.
		gameIsActive = false;
		clockRunning = false;
		yield return new WaitForSeconds(0.1f);
		// Re-enables the collider that BallController disabled when the goal was scored.
		ball.collider.enabled = true;
		ball.rigidbody.velocity = Vector3.zero;
		ball.transform.localPosition = Vector3.zero;
		EnemyAI.paused = true;
		PlayerMove.paused = true;
		yield return new WaitForSeconds(1f);
		ball.rigidbody.velocity = Vector3.zero;
		EnemyAI.paused = false;
		PlayerMove.paused = false;
		((BallController)ball.GetComponent(typeof(BallController))).InitialKick();
		gameIsActive = true;
		clockRunning = true;
	}
	
	public virtual string TwoDigits(int n) {
		// Pads single digits; for example, 7 gives 07 and 12 stays 12.
		return  n <= 9 ? "0" + n : string.Empty + n;
	}
	
	public virtual IEnumerator EndMatch(){
		gameIsActive = false;
		matchEnded = true;
		clockRunning = false;
		ball.rigidbody.velocity = Vector3.zero;
		// A tie takes the losing branch.
		if(scorePlayer > scoreEnemy){
			PlayerMove.win = 1;
			EnemyAI.win = -1;
			
			PlayerMove.celebrate = true;
			EnemyAI.celebrate = true;
		
			endMusic.clip = winAudio;
			matchMusic.Stop();
			endMusic.Play();
			
			confeti.enableEmission = true;
			endText.text = "Ganaste!";
			
			yield return new WaitForSeconds(5);
			
			confeti.enableEmission = false;
			
		}else{
			PlayerMove.win = -1;
			EnemyAI.win = 1;
			
			// There is no celebration on a loss, and the end menu follows the 5-second wait in
			// either branch.
			PlayerMove.celebrate = false;
			EnemyAI.celebrate = false;
			
			endMusic.clip = loseAudio;
			matchMusic.Stop();
			endMusic.Play();
			
			endText.text = "Perdiste :(";
			yield return new WaitForSeconds(5);
		}
		matchEndMenu.SetActive(true);
	}
	
	public virtual void  Main (){
	}
}
