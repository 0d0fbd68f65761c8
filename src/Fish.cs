/*
 * Drives the player character. Start applies the chosen character's flap force, global 2D gravity
 * and scale. Update runs a state machine on Game.Instance.inGameState: the first tap leaves
 * TapToSwim, and later taps queue flaps that UpdatePosition applies. Hitting an obstacle or the
 * floor costs a life; above zero, a bump coroutine lets the fish pass through obstacles for two
 * seconds, and at zero the death coroutines float it up and end the game. Gap triggers count
 * obstacles, spawn plankton and, at triggerCount, play the ending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Fish : MonoBehaviour {
	public Animator myAnimator;
	public Collider2D _collider;
	public float flapSpeed = 200;
	public int Life = 1;
	public int triggerCount = 100;
	public List<AudioClip> sfx = new List<AudioClip>();

	private InGameUIEvents inGameEvents;
	private CameraController cameraController;
	private float deathCooldown;
	private bool didFlap;
	private int obstacle_count;

	private Transform myTransform;
	private Rigidbody2D myRigidbody2d;

	private bool isStruggling;

	void Awake(){
		inGameEvents = GameObject.FindGameObjectWithTag("InGameEvents").GetComponent<InGameUIEvents>();
		cameraController = GameObject.FindGameObjectWithTag("BGCamera").GetComponent<CameraController>();

		Flurry.logEventTimed(
			"Character"+Game.Instance.characterIndex+" PlayTime",
			true);

		// The character's music is restarted only when the music source is idle.
		if(AudioManager.defaultEmitter.isPlaying == false)
			AudioManager.instance.PlayChangeBGM(Game.Instance.characterIndex);
	}
	// Use this for initialization
	void Start () {


		Game.Instance.inGameState =  InGameState.TapToSwim;

		// The body stays kinematic until the first tap, so the fish hangs in place while waiting.
		rigidbody2D.isKinematic = true;
		myTransform = transform;
		myRigidbody2d = rigidbody2D;
		myAnimator.SetBool("isDied",false);

		switch(Game.Instance.characterIndex){
		case 0:
			flapSpeed = 520;
			myRigidbody2d.gravityScale = 5f;
			// Physics2D.gravity is global and affects every 2D body; indexes outside 0–3 keep
			// flapSpeed 200 and the current gravity.
			Physics2D.gravity = new Vector2(0,-7.81f);
			myTransform.localScale-=  new Vector3(0.2f,0.2f,0);
			break;
		case 1:flapSpeed = 490;Physics2D.gravity = new Vector2(0,-7.6f);
			break;
		case 2:flapSpeed = 350;Physics2D.gravity = new Vector2(0,-3.61f);
			break;
		case 3:flapSpeed = 400;Physics2D.gravity = new Vector2(0,-4.61f);
			myTransform.localScale+= new Vector3(0.2f,0.2f,0.2f);
			break;
		default:break;
		}

		inGameEvents.UpdateScore(Life);

		foreach ( AudioClip clip in sfx ){
			// Order matters: PlaySoundEffect(0) plays sfx[0] on each flap and PlaySoundEffect(1)
			// plays sfx[1] on final death.
			AudioManager.instance.AddFX (clip);
		}
	}

	void Update(){
		// Height is clamped to between -4.44 and 6.0. Reaching the floor costs a life, and
		// isStruggling keeps it from being taken again on every frame the fish lies clamped there.
		if (myTransform.localPosition.y >= 6.0f) {
			Vector2 temp = myTransform.localPosition;
			temp.y = 6.0f;
			myTransform.localPosition = temp;
		} else if (myTransform.localPosition.y <= -4.44f) {
			Vector2 temp = myTransform.localPosition;
			temp.y = -4.44f;
			myTransform.localPosition = temp;
			if(!isStruggling)
				FishDieGround();
		}

		switch(Game.Instance.inGameState){
		case InGameState.TapToSwim:
				if(!Chartboost.CBBinding.isImpressionVisible())
					TapAndSwim();
			break;
		case InGameState.FishCanSwim: 
			if(!Chartboost.CBBinding.isImpressionVisible())
				Flap();
			break;
		case InGameState.FishDied:
			break;
		case InGameState.FishReachEnd: 
			break;
		}

		UpdatePosition();
	}

	private void UpdatePosition(){
		if(Game.Instance.inGameState == InGameState.FishDied)
			return;
		// Characters 1 and 3 tilt only between 0 and 1 degree. The others lean from 30 when rising
		// to -60 when falling fast, because Lerp clamps t to 0–1: for example, a velocity of -10
		// at deltaTime 0.02 gives t 0.5 and angle -15.
		if (Game.Instance.characterIndex == 3 || Game.Instance.characterIndex == 1) {
			float tiltAngle = Mathf.Lerp(0,1,-myRigidbody2d.velocity.y * 2.5f* Time.deltaTime);
			myTransform.eulerAngles = new Vector3(0,0,tiltAngle);
		}
		else{
			float tiltAngle = Mathf.Lerp(30,-60,-myRigidbody2d.velocity.y * 2.5f * Time.deltaTime);
			myTransform.eulerAngles = new Vector3(0,0,tiltAngle);
		}

		if(didFlap){
			// Velocity is zeroed before the push, so every flap starts from rest whatever the fall
			// speed.
			myRigidbody2d.isKinematic = true;
			myRigidbody2d.velocity = new Vector2(0, 0);
			myRigidbody2d.isKinematic = false;
			myRigidbody2d.AddForce(new Vector2(0,flapSpeed));
			didFlap = false;
		}
	}

	void OnCollisionEnter2D(Collision2D collision) {
		if(collision.gameObject.tag == "Obstacle"){
			FishDie();
		}
	}

	private void FishDie(){
		// This blocks floor hits until FishBump clears it; repeat obstacle hits are avoided by the
		// trigger collider FishBump sets.
		isStruggling = true;
		cameraController.Shake (0.03f, 0.0006f);
		StartCoroutine("FlashEffect");
		Life--; 
		inGameEvents.UpdateScore (Life);
		
		// For example, Life 2 becoming 1 bumps and carries on, while Life 1 becoming 0 starts the
		// death sequence.
		if(Life > 0){
			UISpriteAnimationExtension.Play(inGameEvents.heartBreakAnim);
			StartCoroutine("FishBump"); 
		}
		else{
 
			_collider.isTrigger = true;
			deathCooldown = 2.2f;
			AudioManager.instance.StopMusic();
			// Once this state is set, input and tilting stop, because Update's switch and
			// UpdatePosition skip it.
			Game.Instance.inGameState =  InGameState.FishDied;

			StartCoroutine("FishDied");
			AudioManager.instance.PlaySoundEffect(1);
			Flurry.endTimedEvent(
				"Character"+Game.Instance.characterIndex+" PlayTime");

			Dictionary<string, string> flurryParam = new Dictionary<string, string> ();
			switch(Game.Instance.characterIndex){
			case 0:	flurryParam.Add("Character","Gloria");break;
			case 1:	flurryParam.Add("Character","Luke");
				myTransform.FindChild("Luke").transform.localScale+= new Vector3(0.2f,0.2f,0.2f);
				break;
			case 2:	flurryParam.Add("Character","Cam");break;
			case 3:	flurryParam.Add("Character","Lily");
				myTransform.FindChild("Lilly").transform.localScale-= new Vector3(0.2f,0.2f,0.2f);
				break;
			}
			flurryParam.Add("Score",inGameEvents.ObstacleCount.ToString());

			Flurry.logEventWithParam(
				"Game End",
				flurryParam);
		}
	}

	/// <summary>
	/// This works like FishDie for a floor hit, but it logs no analytics and does not end the timed
	/// play event.
	/// </summary>
	private void FishDieGround(){
		isStruggling = true;
		cameraController.Shake (0.03f, 0.0006f);
		StartCoroutine("FlashEffect");
		Life--; 
		inGameEvents.UpdateScore (Life);

		if(Life > 0){
			UISpriteAnimationExtension.Play(inGameEvents.heartBreakAnim);
			StartCoroutine("FishBump"); 
		}
		else{

			_collider.isTrigger = true;
			deathCooldown = 2.2f;
			AudioManager.instance.StopMusic();
			Game.Instance.inGameState =  InGameState.FishDied;
			
			StartCoroutine("FishDied");
			AudioManager.instance.PlaySoundEffect(1);
			switch(Game.Instance.characterIndex){
			case 0:	break;
			case 1:	myTransform.FindChild("Luke").transform.localScale+= new Vector3(0.2f,0.2f,0.2f);
				break;
			case 2:	break;
			case 3:	myTransform.FindChild("Lilly").transform.localScale-= new Vector3(0.2f,0.2f,0.2f);
				break;
			}

		}
	}

	void OnTriggerEnter2D(Collider2D collision){
		if((collision.gameObject.tag == "Gap")){
			obstacle_count ++;
			inGameEvents.UpdateObstacle(obstacle_count);
			// With the default triggerCount of 100, the 100th gap ends the run: physics stops and
			// Ending plays after the flash.
			if(obstacle_count >= triggerCount){
 
				collider2D.isTrigger = true;
				myRigidbody2d.isKinematic = true;
				
				Flurry.endTimedEvent(
					"Character"+Game.Instance.characterIndex+" PlayTime");
				
				Dictionary<string, string> flurryParam = new Dictionary<string, string> ();
				switch(Game.Instance.characterIndex){
				case 0:	flurryParam.Add("Character","Gloria");break;
				case 1:	flurryParam.Add("Character","Luke");break;
				case 2:	flurryParam.Add("Character","Cam");break;
				case 3:	flurryParam.Add("Character","Lily");break;
				}
				flurryParam.Add("Score",inGameEvents.ObstacleCount.ToString());
				
				Flurry.logEventWithParam(
					"Game End",
					flurryParam);
				 
				StartCoroutine("Ending");
			}
			else{
				AudioManager.instance.playSoundEffect(3);
				if(Game.Instance.inGameState == InGameState.FishReachEnd)
					return;
				// Plankton spawn after gaps 8, 28 and 48, and FastenTheMove runs on every tenth
				// gap (10, 20, and so on).
				if(obstacle_count == 8){
					inGameEvents.SpawnPlankton();
				}
				else if(obstacle_count == 28){
					inGameEvents.SpawnPlankton();
				}
				else if(obstacle_count == 48){
					inGameEvents.SpawnPlankton();
				}

				if(obstacle_count % 10 == 0){
					inGameEvents.FastenTheMove();
				}
			}
		}



		if(collision.gameObject.tag == "Plankton"){
			// Each plankton adds a life, with no upper limit.
			Life++; 
			inGameEvents.UpdateScore (Life);
			inGameEvents.GetPlankton();
		}
	}

	private IEnumerator Ending(){
		yield return StartCoroutine("FlashEffect");
		Game.Instance.PlayEnding();
	}


	private void TapAndSwim(){
		if(Game.Instance.isLoading)
			return;

		if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)){
			Game.Instance.inGameState =  InGameState.FishCanSwim;
			myRigidbody2d.isKinematic = false; 
			// The first flap is queued so the fish jumps on the same tap that starts play.
			didFlap = true;
			inGameEvents.StartSwim();
		}
	}

	void Flap(){
		if(Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)){ 
			didFlap = true;
			if(obstacle_count < triggerCount)
				AudioManager.instance.PlaySoundEffect(0);
		}
	}

	private IEnumerator FishDied(){

		// The rotation reset stays, because UpdatePosition skips tilting in the FishDied state.
		myTransform.rotation = Quaternion.Euler(Vector3.zero);

		_collider.isTrigger = true;
		myAnimator.SetBool("isDied",true);
		rigidbody2D.isKinematic = true;

		yield return new WaitForSeconds(0.1f);

		StartCoroutine(FloatGloria());

		// Counts down the 2.2 s set by the caller one frame at a time, then shows game over; the
		// lose sound is skipped once the gap count reached triggerCount.
		while(deathCooldown > 0){
			deathCooldown -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}

		if(deathCooldown <= 0){
			inGameEvents.GameOver();
			if(obstacle_count < triggerCount)
				AudioManager.instance.playSoundEffect(2);
		}

		StopCoroutine("FishDied");
	}

	public IEnumerator FishBump(){
		_collider.isTrigger = true;
		myAnimator.SetBool("isBump",true);
		// This is the manager's inspector effect 1, not the fish's sfx[1] used on final death.
		if(obstacle_count < triggerCount)
			AudioManager.instance.playSoundEffect(1);
		yield return new WaitForSeconds(2);

		StartCoroutine("BackToPosition");

		_collider.isTrigger = false;
		myAnimator.SetBool("isBump",false); 
		// Cleared as BackToPosition starts, so floor hits count again while the fish glides back.
		isStruggling = false;
		StopCoroutine("FishBump");
	}

	private IEnumerator BackToPosition(){
		float startX = myTransform.position.x;
		float t = 0;

		Vector3 newPos = myTransform.position;

		// t grows by frame time, so the glide to x -3.46 takes about one second; the assignment
		// after the loop lands exactly on -3.46.
		while(t < 1){
			newPos = myTransform.position;
			newPos.x = Mathf.Lerp(startX,-3.46f,t);
			myTransform.position = newPos;

			t += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}

		newPos.x = -3.46f;
		myTransform.position = newPos;


		StopCoroutine("BackToPosition");
	}


	public IEnumerator FlashEffect(){
		inGameEvents.SplashWhite(true);
		yield return new WaitForSeconds(0.1f);
		inGameEvents.SplashWhite(false);
		StopCoroutine("FlashEffect");
	}
	
	public IEnumerator FloatGloria(){
		float startY = myTransform.position.y;
		float t = 0;
		
		Vector3 newPos = myTransform.position;

		while(t < 1){
			newPos = myTransform.position;
			newPos.y = Mathf.Lerp(startY,10,t);
			myTransform.position = newPos;
			
			// Scaled by 0.1, so rising to y 10 takes about ten seconds, longer than the 2.2 s
			// before GameOver.
			t += Time.deltaTime * 0.1f;
			yield return new WaitForEndOfFrame();
		}
		
		newPos.y = 10;
		myTransform.position = newPos;
	}
}
