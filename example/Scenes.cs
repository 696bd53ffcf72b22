/*
 * Builds each of the game's four scenes in code and registers them with Engine by name, so loading
 * a scene runs one of these methods after Engine has destroyed every object it does not keep. The
 * small factories at the bottom build on each other: Make creates and places a GameObject, Label
 * adds a TextMesh and sometimes Translate, Button adds the FakeGUI tag and a collider, and Field
 * lays out the table the match and tutorial share. Components are wired by setting their fields
 * right after AddComponent. Engine loads a scene at the end of a frame, so this wiring is done
 * before the next frame sends Awake and Start.
 */
using System;
using UnityEngine;

// The game's scenes, built in code from its own components with the values a scene would hold.
// The art and sound are placeholders with a name. Positions are on the x-z plane seen from above.
public static class Scenes {
	/// <summary>
	/// Read only while MainMenu is being built, where it is copied into that scene's
	/// LanguageSetting.
	/// </summary>
	public static bool japanese;

	/// <summary>
	/// One entry per selectable team. The menu and the management list each lay out one button per
	/// entry at x = -6 + 4n, so these four land at -6, -2, 2 and 6. The tests expect the values to
	/// reach the match: Brasil's speed 8 as the player's speed, and Argentina's AI_viewDistance 4
	/// as the CPU's view distance.
	/// </summary>
	static readonly Team[] teams = {
		new Team { name = "Brasil", speed = 8, attack = 1.3f, AI_anticipation = 2.5f, AI_viewDistance = 4.5f, playerTextures = new Texture { name = "Brasil kit" } },
		new Team { name = "Argentina", speed = 7.5f, attack = 1.2f, AI_anticipation = 2, AI_viewDistance = 4, playerTextures = new Texture { name = "Argentina kit" } },
		new Team { name = "Espana", speed = 7, attack = 1.1f, AI_anticipation = 2, AI_viewDistance = 4, playerTextures = new Texture { name = "Espana kit" } },
		new Team { name = "Japan", speed = 6.5f, attack = 1, AI_anticipation = 1.5f, AI_viewDistance = 3.5f, playerTextures = new Texture { name = "Japan kit" } },
	};

	/// <summary>
	/// Registration order is build order. Engine.Start loads the first scene added and
	/// LoadLevel(int) indexes this list, so MainMenu must stay first. The match is registered as
	/// "partido", the name that Play and Rematch load.
	/// </summary>
	public static void Register() {
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("partido", Match);
		Engine.AddScene("Tutorial", Tutorial);
		Engine.AddScene("Management", Management);
	}

	static void MainMenu() {
		MainCamera();
		// LanguageSetting and TeamsData are empty holders placed at the origin. TeamsData gets the
		// same array instance as the static table.
		Make("LanguageSetting", 0, 0, 0).AddComponent<LanguageSetting>().useJapanese = japanese;
		Make("TeamsData", 0, 0, 0).AddComponent<TeamsData>().teamData = teams;
		Sound("MenuMusic", "menu song").gameObject.AddComponent<MenuMusic>();
		// Each visit to the menu builds another MusicManager. The tests expect the first instance
		// to remain and to be the only one after coming back from Management.
		MusicManager manager = Sound("MusicManager", null).gameObject.AddComponent<MusicManager>();
		manager.menuSong = Clip("menu song");
		manager.gameplaySong = Clip("match song");
		manager.winSong = Clip("win song");
		manager.defeatSong = Clip("lose song");
		// The title is at z 4.5, the top of the view, because the second argument to Label is z,
		// not height.
		Label("Title", 0, 4.5f, 0, "Table Football", "テーブルサッカー");

		// Flags sits at z -1, and each flag button is its child. Its Animator is told "Up" when a
		// slot is tapped and "Down" when a flag is picked.
		GameObject flags = Make("Flags", 0, -1, 0);
		TeamSelectPopup popup = flags.AddComponent<TeamSelectPopup>();
		flags.AddComponent<Animator>();
		for (int n = 0; n < teams.Length; n++) {
			// With null text the flag gets no TextMesh, so its sprite is its face. It keeps the
			// team's name, which is what a tap looks up.
			GameObject flag = Button(teams[n].name, -6 + 4 * n, -1, 0, null, null, flags);
			flag.AddComponent<SpriteRenderer>().sprite = new Sprite { name = teams[n].name + " flag" };
			flag.AddComponent<TeamFlagButton>();
		}
		StartMatch play = Button("Play", -4.5f, -4.5f, 0, "Play", "プレイ").AddComponent<StartMatch>();
		// The slots sit at x -4 and 4, z 2, and share one popup, so tapping a slot and then a flag
		// fills that slot with the team and its flag sprite.
		play.teamPlay = Slot("Team Player", -4, popup);
		play.teamEnem = Slot("Team CPU", 4, popup);
		// The loading text is hidden until Play uses it.
		play.loadingText = Label("Loading", 0, 0, 0, "Loading...", null);
		play.loadingText.SetActive(false);
		play.sceneName = "partido";

		// The label starts as "1 min" to match the first option. Taps step through the options in
		// order, so one tap gives "2 min" (120 s) and two give "30 s", the length the tests'
		// StartMatch uses.
		GameObject time = Button("Time", -7.5f, -4.5f, 0, "1 min", null);
		OneSetGameplay length = time.AddComponent<OneSetGameplay>();
		length.options = new[] { Option("1 min", 60), Option("2 min", 120), Option("30 s", 30) };
		length.timeText = time.GetComponent(typeof(TextMesh)) as TextMesh;

		Button("Tutorial", -1.5f, -4.5f, 0, "Tutorial", "チュートリアル").AddComponent<LoadTutorial>();
		// The credits panel is an empty object whose Animator the button is expected to tell
		// "show".
		Button("Credits", 1.5f, -4.5f, 0, "Credits", "クレジット").AddComponent<ButtonCredits>().cred = Make("Credits Panel", 0, 0, 0).AddComponent<Animator>();
		Button("Management", 4.5f, -4.5f, 0, "Management", "マネジメント").AddComponent<LoadSceneButton>().sceneName = "Management";
		// Quit sets quitGame instead of a scene name, and Engine.quit is expected afterwards.
		Button("Quit", 7.5f, -4.5f, 0, "Quit", "終了").AddComponent<LoadSceneButton>().quitGame = true;
	}

	/// <summary>
	/// A slot is a label-less button at z 2 that starts with the empty-slot sprite.
	/// </summary>
	static SelectedTeamButton Slot(string name, float x, TeamSelectPopup popup) {
		GameObject slot = Button(name, x, 2, 0, null, null);
		slot.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "empty slot" };
		SelectedTeamButton button = slot.AddComponent<SelectedTeamButton>();
		button.popup = popup;
		return button;
	}

	static timeOptions Option(string text, int seconds) {
		return new timeOptions { timeAsText = text, seconds = seconds };
	}

	/// <summary>
	/// Referee lives on the camera. Field has to run first, because several of the lookups below
	/// depend on what it builds.
	/// </summary>
	static void Match() {
		GameObject cam = MainCamera();
		Referee referee = cam.AddComponent<Referee>();
		GameObject ball = Field(cam);
		BallController controller = ball.AddComponent<BallController>();
		controller.whistleSound = Sound("Whistle", "whistle", ball.transform);
		controller.kickSound = Sound("Kick", "kick", ball.transform);

		// The HUD runs along z 5: the two names at x ±6, the two scores at ±2 and the clock at 0.
		// The tests read them by these names.
		referee.namePlayerMesh = Text("Name Player", -6, 5, 0, "");
		referee.scorePlayerMesh = Text("Score Player", -2, 5, 0, "0");
		referee.timeMesh = Text("Clock", 0, 5, 0, "00:00");
		referee.scoreEnemyMesh = Text("Score CPU", 2, 5, 0, "0");
		referee.nameEnemyMesh = Text("Name CPU", 6, 5, 0, "");
		referee.endText = Text("End Text", 0, 2, 0, "");
		referee.confeti = Make("Confeti", 0, 0, 0).AddComponent<ParticleSystem>();
		// Finding by name matches the "Goal" container that Field creates for the two nets. The
		// mouths are named GoalPlayer and GoalEnemy, so they do not match.
		referee.goalObject = GameObject.Find("Goal");
		referee.goalPrefab = Make("Goal Marks", 0, 0, 0);
		// Goal Marks is an empty parent holding one child mark.
		Make("Goal Mark", 0, 0, 0, referee.goalPrefab);
		referee.matchMusic = Sound("Match Music", "match song");
		referee.matchMusic.Play();
		referee.endMusic = Sound("End Music", null);
		referee.winAudio = Clip("win song");
		referee.loseAudio = Clip("lose song");
		// The end menu is built at height 3 with its two buttons and hidden at once. The tests
		// cannot find Rematch until a few seconds after the final whistle.
		referee.matchEndMenu = Make("End Menu", 0, 0, 3);
		Button("Rematch", -2, -1, 3, "Rematch", null, referee.matchEndMenu).AddComponent<LoadSceneButton>().sceneName = "partido";
		Button("Menu", 2, -1, 3, "Menu", null, referee.matchEndMenu).AddComponent<LoadSceneButton>().sceneName = "MainMenu";
		referee.matchEndMenu.SetActive(false);

		GameObject shot = Button("SuperShot", 8.5f, -5.3f, 3, null, null);
		shot.tag = "SuperShot";
		shot.AddComponent<AudioSource>().clip = Clip("super shot");
		shot.AddComponent<Animator>();
		SuperShotButton super = controller.superShot = shot.AddComponent<SuperShotButton>();
		// This must run after Field, because the figures of both sides carry the Player tag.
		// Keeping only those with PlayerMove keeps the player's three figures and drops the three
		// CPU figures, which carry EnemyAI.
		super.players = Array.FindAll(GameObject.FindGameObjectsWithTag("Player"), p => p.GetComponent(typeof(PlayerMove)) != null);
		super.superShootArrow = Make("Arrow", 0, 0, 0);
		super.superShootArrow.AddComponent<Renderer>().material.mainTexture = new Texture { name = "arrow" };
		super.superShootArrow.SetActive(false);
		super.enableInput = Label("Tap To Shoot", 0, -3, 3, "", null);
		super.enableInput.SetActive(false);
		// A kick of 14 is applied as a velocity change. The tests expect the shot ball's velocity
		// to equal the arrow's right vector times 14.
		super.kickForce = 14;
		super.kickForceMode = ForceMode.VelocityChange;
		// Five charges are not enough: the tests need a sixth AddCharge before the shot can be
		// used.
		super.kickChargesNeeded = 5;

		// The pause button is at the top-left, x -9 and z 5.5, one layer up at height 3.
		GameObject pause = Button("Pause", -9, 5.5f, 3, null, null);
		pause.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "pause" };
		pause.AddComponent<ButtonPause>();
		// The pause menu carries the PauseMenu tag. Resume uses the same ButtonPause component as
		// Pause, and the tests cannot find it until Pause is tapped.
		GameObject pauseMenu = Make("Pause Menu", 0, 0, 3);
		pauseMenu.tag = "PauseMenu";
		Make("FeedBack", 0, 0, 3, pauseMenu).AddComponent<FeedBackSprite>();
		GameObject resume = Button("Resume", -2, 0.5f, 3, null, null, pauseMenu);
		resume.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "resume" };
		resume.AddComponent<ButtonPause>();
		Button("Menu", 2, 0.5f, 3, "Menu", null, pauseMenu).AddComponent<LoadSceneButton>().sceneName = "MainMenu";

		// The GUI skin gets a single custom style. The rects are fractions of the screen, as for
		// ManagementGUI, and the texture name "pause button" is what a tap looks for.
		BattleGUI gui = Make("BattleGUI", 0, 0, 0).AddComponent<BattleGUI>();
		gui.myGUISkin = new GUISkin { customStyles = new[] { new GUIStyle() } };
		gui.pauseTex = new Texture { name = "pause button" };
		gui.pauseRect = new Rect(0.9f, 0.02f, 0.08f, 0.08f);
		gui.resumeRect = new Rect(0.35f, 0.3f, 0.3f, 0.12f);
		gui.victoryRect = new Rect(0.3f, 0.12f, 0.4f, 0.12f);
	}

	/// <summary>
	/// The tutorial uses the same table as the match, with Ball_Tutorial in place of
	/// BallController, and has no Referee or HUD.
	/// </summary>
	static void Tutorial() {
		GameObject ball = Field(MainCamera());
		Ball_Tutorial controller = ball.AddComponent<Ball_Tutorial>();
		controller.whistleSound = Sound("Whistle", "whistle", ball.transform);
		controller.kickSound = Sound("Kick", "kick", ball.transform);
		// The button's own TextMesh is handed over as butText and is relabelled once the last step
		// is reached.
		GameObject button = Button("Tutorial Button", 7.5f, -5, 3, "Next", null);
		TutorialButton tutorial = button.AddComponent<TutorialButton>();
		tutorial.tutText = Text("Tutorial Text", 0, 5, 0, "");
		tutorial.butText = button.GetComponent(typeof(TextMesh)) as TextMesh;
		// Both lists are stepped through one entry per tap, so each holds one entry per step: four
		// here.
		tutorial.steps = new[] { "Touch a rail to move your player along it", "Your players kick the ball when they meet it", "Touches charge the super shot", "Score in the goal on the right" };
		tutorial.steps_jp = new[] { "レールをタッチして選手を動かそう", "選手がボールに触れるとキックする", "タッチでスーパーシュートがたまる", "右のゴールに決めよう" };
		tutorial.backToMenu_jp = "メニューへ戻る";
	}

	static void Management() {
		MainCamera();
		ManagementGUI gui = Make("ManagementGUI", 0, 0, 0).AddComponent<ManagementGUI>();
		// The four player rects sit side by side along the top, each 0.2 of the screen wide.
		gui.rectBack = new Rect(0.02f, 0.86f, 0.2f, 0.1f);
		gui.rectNext = new Rect(0.78f, 0.86f, 0.2f, 0.1f);
		gui.rectPlayer1 = new Rect(0.05f, 0.05f, 0.2f, 0.3f);
		gui.rectPlayer2 = new Rect(0.28f, 0.05f, 0.2f, 0.3f);
		gui.rectPlayer3 = new Rect(0.52f, 0.05f, 0.2f, 0.3f);
		gui.rectPlayer4 = new Rect(0.75f, 0.05f, 0.2f, 0.3f);
		GameObject master = Make("MasterScript", 0, 0, 0);
		// The tests expect a single MasterScript after leaving Management and coming back.
		master.tag = "Management";
		master.AddComponent<MasterScript>();
		Make("saves", 0, 0, 0).AddComponent<saves>();

		GameObject list = Make("Team List", 0, 0, 0);
		TeamSelectParent parent = list.AddComponent<TeamSelectParent>();
		parent.highlight = Make("Highlight", -6, 0, 0);
		parent.highlight.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "highlight" };
		// The team buttons reuse the menu's x = -6 + 4n layout and carry the team name as their
		// label. The first button starts highlighted.
		for (int n = 0; n < teams.Length; n++) {
			GameObject team = Button(teams[n].name, -6 + 4 * n, -1, 0, teams[n].name, null, list);
			team.AddComponent<TeamSelectButton>().teamName = teams[n].name;
			if (n == 0) parent.highlighted = team;
		}
		// Forward is +z here, so the highlight sits one unit above its button. The first button is
		// at (-6, 0, -1), which puts the highlight at (-6, 0, 0).
		parent.highlight.transform.position = parent.highlighted.transform.position + Vector3.forward;
	}

	// The table shared by the match and the tutorial; the ball comes back without its controller.
	static GameObject Field(GameObject cam) {
		// With this influence on the camera, the tests expect it to look mostly downward and lean
		// toward the ball's side in x.
		CamLookAtBall look = cam.AddComponent<CamLookAtBall>();
		look.ballPositionInfluence = new Vector3(0.3f, 0, 0.3f);
		GameObject ball = Make("Ball", 0, 0, 0);
		ball.tag = "SoccerBall";
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		ball.AddComponent<Renderer>().material.mainTexture = new Texture { name = "ball" };

		// Each role has a rod x for the player's figure, and the CPU's figure goes at the mirrored
		// -x. The player's keeper is at -6.5, nearest the player's goal on the west side, and the
		// CPU's keeper is at 6.5.
		string[] roles = { "Keeper", "Defender", "Striker" };
		float[] rods = { -6.5f, -2.5f, 3.5f };
		for (int n = 0; n < roles.Length; n++) {
			PlayerMove player = Figure("Player", rods[n]).AddComponent<PlayerMove>();
			player.ball = ball;
			player.animCont = player.GetComponent(typeof(Animator)) as Animator;
			// A rail sits one unit above the table at its rod's x and spans z -4 to 4. That is
			// exactly the gap between the inner faces of the north and south walls at z ±4.
			GameObject rail = Make("Rail " + roles[n], rods[n], 0, 1);
			rail.tag = "PlayerRail";
			rail.AddComponent<Collider>().size = new Vector3(0.6f, 0.2f, 8);
			rail.AddComponent<PlayerRail>().player = player;
		}
		for (int n = 0; n < roles.Length; n++) {
			EnemyAI enemy = Figure("CPU " + roles[n], -rods[n]).AddComponent<EnemyAI>();
			enemy.animCont = enemy.GetComponent(typeof(Animator)) as Animator;
		}

		// The side walls stand at z ±4.25 and are 17 wide, covering x -8.5 to 8.5.
		Wall("Wall North", 0, 4.25f, 17, 0.5f);
		Wall("Wall South", 0, -4.25f, 17, 0.5f);
		foreach (float side in new[] { -1f, 1f }) {
			// Each end has two wall pieces centred at z ±2.75 with depth 2.5, covering z 1.5 to 4
			// on either side. This leaves the goal mouth open from -1.5 to 1.5.
			Wall(side < 0 ? "Wall West" : "Wall East", side * 8.25f, 2.75f, 0.5f, 2.5f);
			Wall(side < 0 ? "Wall West" : "Wall East", side * 8.25f, -2.75f, 0.5f, 2.5f);
			// The mouth is a 3-deep trigger just outside the end wall, at x ±8.75. GoalPlayer lies
			// behind the player's keeper on the west side, and a ball placed on GoalEnemy scores
			// for the player.
			GameObject mouth = Wall(side < 0 ? "GoalPlayer" : "GoalEnemy", side * 8.75f, 0, 0.5f, 3);
			mouth.tag = "Goal";
			mouth.collider.isTrigger = true;
		}
		GameObject goal = Make("Goal", 0, 0, 0);
		foreach (float side in new[] { -1f, 1f }) {
			// The nets sit further out at x ±9.5 and are 4 deep. They are tagged Goal, given a
			// Rigidbody, and held under the "Goal" container that Match looks up.
			GameObject net = Wall(side < 0 ? "Net Player" : "Net Enemy", side * 9.5f, 0, 0.5f, 4, goal);
			net.tag = "Goal";
			net.AddComponent<Rigidbody>();
		}
		return ball;
	}

	/// <summary>
	/// Both sides' figures are tagged Player and get an Animator. The renderer sits on a child,
	/// personaje, at the same x.
	/// </summary>
	static GameObject Figure(string name, float x) {
		GameObject figure = Make(name, x, 0, 0);
		figure.tag = "Player";
		figure.AddComponent<Collider>().size = new Vector3(0.5f, 1, 0.6f);
		figure.AddComponent<Animator>();
		Make("personaje", x, 0, 0, figure).AddComponent<Renderer>();
		return figure;
	}

	/// <summary>
	/// Width is measured along x and depth along z; every wall is 1 high.
	/// </summary>
	static GameObject Wall(string name, float x, float z, float width, float depth, GameObject parent = null) {
		GameObject wall = Make(name, x, z, 0, parent);
		wall.AddComponent<Collider>().size = new Vector3(width, 1, depth);
		return wall;
	}

	/// <summary>
	/// The camera is placed ten units above the table's centre, at (0, 10, 0), and tagged
	/// MainCamera.
	/// </summary>
	static GameObject MainCamera() {
		GameObject cam = Make("Main Camera", 0, 0, 10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<PlayerInput>().inputColliderLayer = -1;
		return cam;
	}

	// A button reached through PlayerInput: tagged FakeGUI, with a collider and its label.
	static GameObject Button(string name, float x, float z, float y, string text, string jpText, GameObject parent = null) {
		// Null text makes a bare object with no TextMesh, as used for sprite buttons and slots.
		// Every button gets the same 2.5 × 1 collider footprint on the table.
		GameObject button = text == null ? Make(name, x, z, y, parent) : Label(name, x, z, y, text, jpText, parent);
		button.tag = "FakeGUI";
		button.AddComponent<Collider>().size = new Vector3(2.5f, 0.2f, 1);
		return button;
	}

	static GameObject Label(string name, float x, float z, float y, string text, string jpText, GameObject parent = null) {
		GameObject label = Make(name, x, z, y, parent);
		label.AddComponent<TextMesh>().text = text;
		// Only labels given a Japanese text get Translate, so "Loading..." and the end-menu
		// buttons stay in English.
		if (jpText != null) label.AddComponent<Translate>().jpText = jpText;
		return label;
	}

	static TextMesh Text(string name, float x, float z, float y, string text) {
		return Label(name, x, z, y, text, null).GetComponent(typeof(TextMesh)) as TextMesh;
	}

	static AudioSource Sound(string name, string clip, Transform parent = null) {
		AudioSource source = Make(name, 0, 0, 0, parent == null ? null : parent.gameObject).AddComponent<AudioSource>();
		// A null clip leaves the source empty, as for MusicManager and End Music. The tests expect
		// End Music to end up with the win or lose song.
		if (clip != null) source.clip = Clip(clip);
		return source;
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	/// <summary>
	/// The arguments come in the order x, z, y, while Vector3 takes (x, y, z). So z is the depth on
	/// the table and y the height: Make(n, 0, 0, 10) is ten units up.
	/// </summary>
	static GameObject Make(string name, float x, float z, float y, GameObject parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}
}
