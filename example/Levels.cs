using UnityEngine;

/// <summary>
/// The engine's part: the assets the scripts load and what each level holds.
/// </summary>
public static class Levels {
	public static GraphApiServer graph;
	public const string token = "player-token";

	// Starts the Graph API stand-in once, with one player who has two friends and one app request.
	public static void StartGraph(){
		if(graph != null)
			return;
		graph = new GraphApiServer();
		GraphApiServer.User u = graph.AddUser(token, "100", "Sam", "Diver");
		u.friends.Add(new GraphApiServer.User { id = "101", first_name = "Ann", last_name = "Reef" });
		u.friends.Add(new GraphApiServer.User { id = "102", first_name = "Ben", last_name = "Shoal" });
		u.apprequests.Add(new System.Collections.Generic.Dictionary<string, object> { { "id", "900" }, { "message", "Play with me" } });
		GraphObject.graphURL = graph.url;
	}

	public static void Register(){
		StartGraph();
		for(int i = 0; i < 4; i++) {
			Host.assets["BGM" + i] = new AudioClip("BGM" + i, 30);
			GameObject fish = Host.Prefab("Character" + i);
			Child("Luke", fish.transform);
			Child("Lilly", fish.transform);
			Host.Add<Fish>(fish, "myAnimator", fish.AddComponent<Animator>(), "_collider", fish.AddComponent<Collider2D>(),
				"sfx", new System.Collections.Generic.List<AudioClip> { new AudioClip("flap"), new AudioClip("hurt") });
			fish.AddComponent<Rigidbody2D>();
		}
		GameObject plankton = Host.Prefab("Plankton");
		plankton.tag = "Plankton";
		plankton.AddComponent<Collider2D>().isTrigger = true;
		Host.levels[1] = SelectScreen;
		Host.levels[2] = Run;
		Host.levels[3] = () => Child("Ending", null).AddComponent<UILabel>().text = "The End";
	}

	// Steps a few frames, each once no request is waiting for its answer.
	public static void Settle(){
		for(int n = 0; n < 4; n++) {
			for(int t = 0; WWW.busy > 0 && t < 2000; t++)
				System.Threading.Thread.Sleep(5);
			Host.Step();
		}
	}

	// Sends the fish's contact with the object of that tag: a collision, or a trigger when either side is one.
	public static void Touch(string tag){
		Fish fish = (Fish)Object.FindObjectOfType(typeof(Fish));
		GameObject other = GameObject.FindGameObjectWithTag(tag);
		if(!fish || !other)
			Debug.Log("nothing to touch");
		else if(fish.collider2D.isTrigger || other.GetComponent<Collider2D>().isTrigger)
			Host.Send(fish, "OnTriggerEnter2D", other.GetComponent<Collider2D>());
		else
			Host.Send(fish, "OnCollisionEnter2D", new Collision2D(other));
	}

	static GameObject Child(string name, Transform parent, bool active = true){
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.SetActive(active);
		return g;
	}

	static UILabel Label(string name, Transform parent, bool active = true){
		return Child(name, parent, active).AddComponent<UILabel>();
	}

	static void SelectScreen(){
		GameObject audio = Child("AudioManager", null);
		audio.SetActive(false);
		AudioClip[] effects = { new AudioClip("tap"), new AudioClip("hit"), new AudioClip("gameover"), new AudioClip("gap"), new AudioClip("select") };
		BackgroundMusic music = Host.Add<BackgroundMusic>(audio, "m_clips", new AudioClip[] { new AudioClip("Theme", 60), null });
		Host.Add<AudioManager>(audio, "m_soundEffects", effects, "BGMMusic", music);
		audio.SetActive(true);

		GameObject game = Child("Game", null);
		Host.Add<Game>(game, "alert", Label("Alert", game.transform, false), "waiting", Child("Waiting", game.transform, false));
		game.AddComponent<ChartboostHandler>();
		Host.Add<FacebookHandler>(Child("Facebook", null), "facebookAppId", "1234", "facebookAppSecret", "app-secret", "userAccessToken", token);

		GameObject ui = Child("UICamera", null);
		UICamera.currentCamera = ui.AddComponent<Camera>();
		ui.AddComponent<UICamera>();

		GameObject select = Child("CharacterSelect", null);
		GameObject unlock = Child("UnlockChar", select.transform, false);
		TweenPosition dropdown = Child("Dropdown", unlock.transform).AddComponent<TweenPosition>();
		dropdown.from = new Vector3(0, 400, 0);
		dropdown.transform.localPosition = dropdown.from;
		CharacterSelectEvent e = Host.Add<CharacterSelectEvent>(select, "gloria", Child("Gloria", select.transform).AddComponent<UISprite>(),
			"dropdownParent", unlock, "dropdown", dropdown);
		for(int i = 0; i < 4; i++)
			e.CharacterSelected.Add(Child("Selected" + i, select.transform, false));
	}

	static void Run(){
		GameObject cam = Child("BGCamera", null);
		cam.tag = "BGCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraController>();

		GameObject ui = Child("InGameEvents", null);
		ui.tag = "InGameEvents";
		GameObject level = Child("Level", null);
		GameObject obstacle = Child("Obstacle", level.transform);
		obstacle.tag = "Obstacle";
		obstacle.AddComponent<Collider2D>();
		GameObject gap = Child("Gap", level.transform);
		gap.tag = "Gap";
		gap.AddComponent<Collider2D>().isTrigger = true;
		GameObject over = Child("GameOver", ui.transform, false);
		UISpriteAnimation heart = Child("HeartBreak", ui.transform).AddComponent<UISpriteAnimation>();
		heart.enabled = false;
		Host.Add<InGameUIEvents>(ui, "lifeLabel", Label("Lives", ui.transform), "obstacleLabel", Label("Gaps", ui.transform),
			"gameOverScore", Label("Score", over.transform), "gameOverPanel", over, "tapToSwim", Child("TapToSwim", ui.transform),
			"splashWhite", Child("White", ui.transform, false), "heartBreakAnim", heart,
			"level", level.transform, "planktonPrefab", Resources.Load("Plankton"));

		Child("CharacterLoader", null).AddComponent<CharacterLoader>();
	}
}
