/*
 * Plays the example game through Host as a player would, tapping objects by name and waiting in
 * game time, then checks what the scenes and their components show. Small helpers find components
 * by object name, count live components and capture the console. StartMatch brings every match
 * test to the same kick-off of Brasil against Argentina. Each test begins with Host.Start,
 * directly or through StartMatch, because Engine keeps its state in statics.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the game, played through the example's scenes as a player does, then the rules they rest on.
public class GameTests {
	/// <summary>
	/// Takes the first object found with the name and returns its T component, or null if it has
	/// none. A name that finds nothing throws instead of returning null.
	/// </summary>
	static T Get<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent(typeof(T)) as T;
	}

	static string Text(string name) {
		return Get<TextMesh>(name).text;
	}

	/// <summary>
	/// Counts only the objects Engine.Live reports, so objects already destroyed are not counted.
	/// </summary>
	static int Count<T>() {
		return Array.FindAll(Engine.Live(), o => o.GetComponent(typeof(T)) != null).Length;
	}

	/// <summary>
	/// Taps each name in turn and fails at once, naming the object, when Host finds nothing to tap.
	/// </summary>
	static void Tap(params string[] names) {
		foreach (string name in names) Assert.True(Host.Tap(name), "nothing called " + name);
	}

	/// <summary>
	/// Debug.Log writes to Console, so swapping Console.Out captures what the game logs during
	/// play. The finally block puts the writer back even when play throws.
	/// </summary>
	static string Log(Action play) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { play(); } finally { Console.SetOut(console); }
		return log.ToString();
	}

	// Brasil against Argentina, 30 s long, up to the kick-off.
	static Referee StartMatch() {
		// Tapping Time twice steps from 1 min to 2 min to 30 s. The 1.1 s wait passes the whistle,
		// which the kick-off test finds silent at 0.9 s and sounding by 1.1 s.
		Host.Start(false);
		Tap("Team Player", "Brasil", "Team CPU", "Argentina", "Time", "Time", "Play");
		Host.Wait(1.1f);
		return Camera.main.GetComponent(typeof(Referee)) as Referee;
	}

	static void PlayToTheEnd() {
		// Runs at most 3000 steps of 0.02 s, which is 60 s of game time, while waiting for the
		// clock to read 90:00 at the end of the 30 s match.
		for (int n = 0; n < 3000 && Text("Clock") != "90:00"; n++) Host.Wait(0.02f);
	}

	[Fact]
	public void MainMenuStartsItsMusicOnceFillsTheTeamsAndShowsItsLabels() {
		Host.Start(false);
		// The menu music plays from the first frame. After a match and a return, a count of 1
		// shows the menu did not add a second player.
		Assert.True(MenuMusic.music.isPlaying);
		Assert.Equal("Argentina", TeamStats.GetTeam("Argentina").name);
		Assert.Equal("Play", Text("Play"));
		StartMatch();
		Assert.False(MenuMusic.music.isPlaying);
		Tap("Pause", "Menu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, Count<MenuMusic>());
		Assert.True(MenuMusic.music.isPlaying);
	}

	[Fact]
	public void TappingASlotThenAFlagPicksThatTeam() {
		Host.Start(false);
		Tap("Team Player");
		// Tapping a slot raises the flags, and picking a flag lowers them again.
		Assert.Equal("Up", Get<Animator>("Flags").told);
		Tap("Argentina");
		Assert.Equal("Argentina flag", Get<SpriteRenderer>("Team Player").sprite.name);
		Assert.Equal("Argentina", Get<SelectedTeamButton>("Team Player").teamName);
		Assert.Equal("Down", Get<Animator>("Flags").told);
	}

	[Fact]
	public void TheTimeButtonCyclesTheMatchLength() {
		Host.Start(false);
		// The length is 60 s before any tap.
		Assert.Equal(60, Referee.matchDuration);
		Tap("Time");
		Assert.Equal("2 min", Text("Time"));
		Assert.Equal(120, Referee.matchDuration);
	}

	[Fact]
	public void PlayHandsBothTeamsToTheMatch() {
		StartMatch();
		Assert.Equal("partido", Application.loadedLevelName);
		Assert.Equal("Brasil", PlayerTeam.name);
		Assert.Equal(8, PlayerTeam.speed);
		Assert.Equal("Argentina", EnemyTeam.name);
		// This comes from Argentina's AI_viewDistance of 4 in the scene's team table.
		Assert.Equal(4, EnemyTeam.viewBallDistance);
	}

	[Fact]
	public void AnEmptySlotIsLoggedAndTheFirstTeamStandsIn() {
		Host.Start(false);
		Tap("Team CPU", "Japan");
		// Only the CPU slot is filled. Play logs the error, and Brasil, the first team, stands in
		// for the player.
		Assert.Contains("Error, no team selected for both teams", Log(() => Tap("Play")));
		Assert.Equal("Brasil", PlayerTeam.name);
		Assert.Equal("Japan", EnemyTeam.name);
	}

	[Fact]
	public void TheMatchKicksOffRunsTheClockAndMovesTheFigures() {
		Host.Start(false);
		Tap("Team Player", "Brasil", "Team CPU", "Argentina", "Time", "Time", "Play");
		Assert.Equal("Brasil", Text("Name Player"));
		Assert.Equal("Argentina", Text("Name CPU"));
		Host.Wait(0.9f);
		Assert.False(Get<AudioSource>("Whistle").isPlaying);
		Host.Wait(0.2f);
		Assert.True(Get<AudioSource>("Whistle").isPlaying);
		Host.Wait(1);
		string[] clock = Text("Clock").Split(':');
		// The clock shows match time and reaches 90:00 over a 30 s match, 180 clock seconds per
		// real second. So 196 to 199 is about 1.1 s of play.
		Assert.InRange(int.Parse(clock[0]) * 60 + int.Parse(clock[1]), 196, 199);
		Vector3 look = Camera.main.transform.forward, ball = GameObject.Find("Ball").transform.position;
		// The camera should look mostly down, with y below -0.9, and lean to the same side in x as
		// the ball.
		Assert.True(look.y < -0.9f && look.x * ball.x > 0);

		// The number after the rail's name is the z to tap on it. The striker should reach z 2,
		// within 0.15, in half a second.
		Tap("Rail Striker 2");
		Host.Wait(0.5f);
		Assert.Equal(2, Get<PlayerRail>("Rail Striker").player.transform.position.z, 0.15);
		// The CPU striker moves on its own during the next second.
		float z = GameObject.Find("CPU Striker").transform.position.z;
		Host.Wait(1);
		Assert.NotEqual(z, GameObject.Find("CPU Striker").transform.position.z);
	}

	[Fact]
	public void AFigureKicksTheBallWithItsTeamsAttackWithinTheSpeedBounds() {
		StartMatch();
		GameObject ball = GameObject.Find("Ball");
		// The ball starts just right of the player's defender rod at x -2.5 and moves toward it.
		// After the kick its x velocity should be 2 + attack, which is 3.3 for Brasil, to one
		// decimal.
		ball.transform.position = new Vector3(-1.9f, 0, 0);
		ball.rigidbody.velocity = new Vector3(-2, 0, 0);
		Host.Wait(0.1f);
		Assert.Equal(2 + PlayerTeam.attack, ball.rigidbody.velocity.x, 1);
		// A speed of 30 is above the bound; one frame later the magnitude should be 10.
		ball.rigidbody.velocity = new Vector3(30, 0, 0);
		Host.Wait(0.02f);
		Assert.Equal(10, ball.rigidbody.velocity.magnitude, 1);
	}

	[Fact]
	public void EachGoalCountsForTheRightSideAndPlayStartsAgain() {
		Referee referee = StartMatch();
		GameObject ball = GameObject.Find("Ball");
		foreach (int goals in new[] { 1, 2 }) {
			// GoalEnemy is the east mouth, so each ball placed there counts for the player. By 4.2
			// s later the confetti has stopped and the ball is moving again.
			ball.transform.position = GameObject.Find("GoalEnemy").transform.position;
			Host.Wait(0.1f);
			Assert.Equal(goals, referee.scorePlayer);
			Assert.True(Get<ParticleSystem>("Confeti").enableEmission);
			Host.Wait(4.2f);
			Assert.False(Get<ParticleSystem>("Confeti").enableEmission);
			Assert.True(Referee.gameIsActive);
			Assert.NotEqual(0, ball.rigidbody.velocity.sqrMagnitude);
		}
		// The west mouth, GoalPlayer, counts for the CPU.
		ball.transform.position = GameObject.Find("GoalPlayer").transform.position;
		Host.Wait(0.1f);
		Assert.Equal(new[] { 2, 1 }, new[] { referee.scorePlayer, referee.scoreEnemy });
		Assert.Equal("1", Text("Score CPU"));
	}

	[Fact]
	public void TheMatchEndsAt90WithItsMusicOnceAndItsMenu() {
		Referee referee = StartMatch();
		PlayToTheEnd();
		Host.Wait(2);
		Assert.Equal("90:00", Text("Clock"));
		Assert.Equal("Perdiste :(", Text("End Text"));
		// Two seconds after 90:00 the end music has played for 2 s, so it was started once and not
		// restarted every frame. A 0-0 draw shows the losing text.
		Assert.Equal(2, referee.endMusic.time, 1);
		// The end menu appears only later: it is still missing 2 s after the end and can be tapped
		// 3.1 s after that.
		Assert.Null(GameObject.Find("Rematch"));
		Host.Wait(3.1f);
		Tap("Rematch");
		// A rematch restarts the clock from 00:00.
		Assert.Equal("00:00", Text("Clock"));
		PlayToTheEnd();
		Host.Wait(5.1f);
		Tap("Menu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ThePlayerWinsOnlyWhenAhead() {
		foreach (int lead in new[] { 1, 0 }) {
			Referee referee = StartMatch();
			// A kinematic ball cannot score, so the lead set here stands. A lead of 0 is a draw,
			// which counts as a loss.
			Get<Rigidbody>("Ball").isKinematic = true;
			referee.scorePlayer = referee.scoreEnemy + lead;
			PlayToTheEnd();
			Assert.Equal(lead > 0 ? "Ganaste!" : "Perdiste :(", Text("End Text"));
			Assert.Equal(lead > 0 ? "win song" : "lose song", referee.endMusic.clip.name);
			Assert.Equal(lead > 0, Get<ParticleSystem>("Confeti").enableEmission);
		}
	}

	[Fact]
	public void TouchesChargeTheSuperShotThatKicksAlongTheArrow() {
		StartMatch();
		SuperShotButton shot = Get<SuperShotButton>("SuperShot");
		GameObject ball = GameObject.Find("Ball"), cpu = GameObject.Find("CPU Striker");
		// Makes kickChargesNeeded + 1 touches, six here, all by the CPU striker. Each time the
		// ball is put 0.6 left of it and sent right into it.
		for (int n = 0; n <= shot.kickChargesNeeded; n++) {
			ball.transform.position = cpu.transform.position - Vector3.right * 0.6f;
			ball.rigidbody.velocity = Vector3.right * 5;
			Host.Wait(0.06f);
		}
		Assert.False(shot.superShotCharged);
		// The player follows the ball with every rail; only the player's own touches charge the shot.
		for (int n = 0; n < 300 && !(shot.superShotCharged && Referee.gameIsActive); n++) {
			// The invariant culture keeps a dot as the decimal separator in the tapped rail point,
			// whatever the machine's locale.
			string z = " " + ball.transform.position.z.ToString(System.Globalization.CultureInfo.InvariantCulture);
			Tap("Rail Keeper" + z, "Rail Defender" + z, "Rail Striker" + z);
			Host.Wait(0.1f);
		}
		// A charged shot stops play and freezes the ball until the player taps to shoot.
		Tap("SuperShot");
		Assert.False(Referee.gameIsActive);
		Assert.True(Get<Rigidbody>("Ball").isKinematic);
		Host.Wait(0.3f);
		Tap("Tap To Shoot");
		Assert.True(Referee.gameIsActive);
		Assert.Null(GameObject.Find("Arrow"));
		// The shot destroys the arrow, yet the component still holds it, so its direction can be
		// read. Both sides go through Vector3.ToString before comparing.
		Assert.Equal((shot.superShootArrow.transform.right * shot.kickForce).ToString(), Get<Rigidbody>("Ball").velocity.ToString());
	}

	[Fact]
	public void TheSuperShotNeedsItsChargesAndKicksItselfAtTheTimeOut() {
		StartMatch();
		SuperShotButton shot = Get<SuperShotButton>("SuperShot");
		// Tapping with no charge changes nothing.
		Tap("SuperShot");
		Assert.True(Referee.gameIsActive);
		// Exactly kickChargesNeeded charges leave the shot uncharged; one more charges it.
		for (int n = 0; n < shot.kickChargesNeeded; n++) shot.AddCharge();
		Assert.False(shot.superShotCharged);
		shot.AddCharge();
		Tap("SuperShot");
		Assert.False(Referee.gameIsActive);
		// Without a tap to shoot, play resumes once kickTimeOut has passed.
		Host.Wait(shot.kickTimeOut + 0.3f);
		Assert.True(Referee.gameIsActive);
	}

	[Fact]
	public void PauseFreezesTheBallAndResumeGivesItBack() {
		StartMatch();
		// Resume lives in the pause menu and cannot be found before Pause is tapped.
		Assert.Null(GameObject.Find("Resume"));
		Rigidbody ball = Get<Rigidbody>("Ball");
		Vector3 velocity = ball.velocity;
		Tap("Pause");
		Assert.Equal(0, ball.velocity.sqrMagnitude);
		Assert.True(PlayerMove.paused && EnemyAI.paused);
		Host.Wait(1);
		Tap("Resume");
		// Resume restores the x velocity from before the pause, to two decimals.
		Assert.Equal(velocity.x, ball.velocity.x, 2);
		Assert.Null(GameObject.Find("Resume"));
		Tap("Pause", "Menu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheTutorialStepsThroughAndGoesBackToTheMenu() {
		Host.Start(false);
		Tap("Tutorial");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		// The tutorial falls back to the first two teams without a selection and starts with the
		// ball moving.
		Assert.Equal("Brasil", PlayerTeam.name);
		Assert.Equal("Argentina", EnemyTeam.name);
		Assert.NotEqual(0, Get<Rigidbody>("Ball").velocity.sqrMagnitude);
		TutorialButton tutorial = Get<TutorialButton>("Tutorial Button");
		// Step 0 shows when the scene loads and each tap shows the next. After the last step the
		// button turns into the way back.
		for (int n = 1; n < tutorial.steps.Length; n++) {
			Tap("Tutorial Button");
			Assert.Equal(tutorial.steps[n], Text("Tutorial Text"));
		}
		Assert.Equal("Back To menu", Text("Tutorial Button"));
		Tap("Tutorial Button");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CreditsTellsItsAnimatorToShow() {
		Host.Start(false);
		Tap("Credits");
		Assert.Equal("show", Get<Animator>("Credits Panel").told);
	}

	[Fact]
	public void JapaneseShowsTheJapaneseLabelsAndTutorial() {
		Host.Start(true);
		Assert.Equal("プレイ", Text("Play"));
		Tap("Tutorial");
		TutorialButton tutorial = Get<TutorialButton>("Tutorial Button");
		Assert.Equal(tutorial.steps_jp[0], Text("Tutorial Text"));
		for (int n = 1; n < tutorial.steps_jp.Length; n++) Tap("Tutorial Button");
		Assert.Equal(tutorial.backToMenu_jp, Text("Tutorial Button"));
	}

	[Fact]
	public void QuitQuitsTheGame() {
		Host.Start(false);
		Tap("Quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheMusicCallsAndTheSingleMusicManager() {
		Host.Start(false);
		// Calls the menu music's off and on methods directly on the instance.
		MenuMusic._instance.audioOff();
		Assert.False(MenuMusic.music.isPlaying);
		MenuMusic._instance.audioOn();
		Assert.True(MenuMusic.music.isPlaying);
		MusicManager manager = MusicManager._instance;
		// Back from Management rebuilds the menu, but the first MusicManager must stay and be the
		// only one.
		Tap("Management", "Back");
		Assert.Equal(1, Count<MusicManager>());
		Assert.Same(manager, MusicManager._instance);
	}

	[Fact]
	public void TappingATeamInTheListMovesTheHighlight() {
		Host.Start(false);
		Tap("Management", "Argentina");
		TeamSelectParent list = Get<TeamSelectParent>("Team List");
		Assert.Equal("Argentina", list.selectedTeam.name);
		Assert.Equal((GameObject.Find("Argentina").transform.position + Vector3.forward).ToString(), list.highlight.transform.position.ToString());
	}

	[Fact]
	public void TheManagementScreenIsSizedToTheScreenAndLeadsOn() {
		Host.Start(false);
		Tap("Management");
		// Back's rect (0.02, 0.86, 0.2, 0.1) is scaled by the 800 × 480 screen: 0.02 × 800 = 16,
		// 0.86 × 480 = 412.8 shown as 413, 0.2 × 800 = 160 and 0.1 × 480 = 48. The four boxes are
		// the four player rects.
		Assert.Equal("(16, 413, 160, 48)", GUI.drawn.Find(d => d.text == "Back").rect.ToString());
		Assert.Equal(4, GUI.drawn.FindAll(d => d.kind == "Box").Count);
		// Leaving Management and coming back keeps a single MasterScript.
		Tap("Back", "Management");
		Assert.Equal(1, Count<MasterScript>());
		Tap("Next Match");
		Assert.Equal("partido", Application.loadedLevelName);
	}

	[Fact]
	public void TheBattleGUIPausesAndEnds() {
		StartMatch();
		// The pause button is tapped by the name of the texture drawn for it. A timeScale of 0
		// makes Engine.Frame skip FixedUpdate and Physics.Step while Update and OnGUI still run.
		Tap("pause button");
		Assert.Equal(0, Time.timeScale);
		Tap("Continue");
		Assert.Equal(1, Time.timeScale);
		// The winner's line is drawn by OnGUI in the frame after EndMatch.
		Get<BattleGUI>("BattleGUI").EndMatch("Brasil");
		Host.Wait(0.02f);
		Assert.Contains(GUI.drawn, d => d.text == "The winner is Brasil");
		Tap("Rematch");
		Assert.Equal("partido", Application.loadedLevelName);
		Tap("pause button", "Go to menu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		StartMatch();
		Tap("pause button", "Exit game");
		Assert.True(Engine.quit);
	}
}
