/*
 * Runs the character-select screen. Picking a character shows its marker and starts the game,
 * except character 0, which first needs an unlock key in PlayerPrefs. Without the key, a dropdown
 * tweens in offering a share, and a successful Facebook post stores the key and recolours the
 * sprite. Starting play changes music and volume, loads level 2, records the choice and logs an
 * analytics event.
 */
using UnityEngine;
using System.Collections.Generic;
using Chartboost;

public class CharacterSelectEvent : MonoBehaviour {

	public Collider gloriaBTN;
	public UISprite gloria;
	public List<GameObject> CharacterSelected = new List<GameObject>();
	public GameObject dropdownParent;
	public TweenPosition dropdown;

	/// <summary>
	/// Gloria shows grey until sharing has saved the unlock key.
	/// </summary>
	void OnEnable(){
		if (PlayerPrefs.HasKey("gloriaUnlocked")) {
			gloria.color = Color.white;
		}
		else
			gloria.color = Color.grey;
	}

	public void Character(int index){

		// Taps are ignored while a Chartboost ad is on screen.
		if (CBBinding.isImpressionVisible ())
						return;

		// The locked character's marker is shown too, while the other markers are left as they
		// were.
		CharacterSelected[index].SetActive(true);

		print ("checking index "+index+" "+PlayerPrefs.HasKey("gloriaUnlocked"));
		if (index == 0 && !PlayerPrefs.HasKey("gloriaUnlocked")) {
			OpenUnlockChar();
		}
		else{
			for(int i = 0;i < CharacterSelected.Count; i++){
				if(i != index)
					CharacterSelected[i].SetActive(false);
			}
			Play(index);
		}

	}

	public void Play(int index){

		AudioManager.instance.m_musicVolume = 0.5f;
		AudioManager.instance.PlayChangeBGM (index);
		AudioManager.instance.playSoundEffect (4);
		// AudioManager also sets half music volume when level 2 finishes loading.
		Game.Instance.LoadLevel(2);
		Game.Instance.IChoose(index);

		Dictionary<string, string> flurryParam = new Dictionary<string, string> ();
		// Indexes outside 0–3 log the event with no parameters.
		switch (index) {
			case 0: flurryParam.Add("Name","Gloria");break;
			case 1: flurryParam.Add("Name","Luke");break;
			case 2: flurryParam.Add("Name","Cam");break;
			case 3: flurryParam.Add("Name","Lily");break;
		}

		Flurry.logEventWithParam (
			"Character Select",
			flurryParam);
	}

	public void OpenUnlockChar(){
		dropdownParent.SetActive (true);
		dropdown.delay = 0;
		dropdown.duration = 1.0f;
		dropdown.method = UITweener.Method.EaseInOut;
		dropdown.PlayForward();
	}

	public void CloseUnlockChar(){
		// When the reverse tween finishes, CloseUnlockChar2 hides the parent and asks to remove
		// this handler.
		dropdown.AddOnFinished (new EventDelegate(CloseUnlockChar2));
		dropdown.delay = 0.2f;
		dropdown.PlayReverse();
	}

	public void CloseUnlockChar2(){
		dropdown.RemoveOnFinished (new EventDelegate (CloseUnlockChar2));
		dropdownParent.SetActive (false);

	}

	public void PostToFB(){
		if(Application.internetReachability == NetworkReachability.NotReachable) {
			Game.Instance.OnAlert("No Internet Connection",false, true, 1.5f);	
			return;
		}

		var p = new Dictionary<string, object>();
		p["message"] = "I have just unlocked Gloria! Play Sea World Saga now!";
		p["link"] = "http://prime31.com/assets/images/prime31logo.png";
		p["name"] = "SeaWorld Saga";
		p["picture"] = "http://prime31.com/assets/images/prime31logo.png";
		p["caption"] = "Think you can do better than that? Download the game and play now.";

		System.Action<string, object> callback = ( error, result ) =>
		{
			// This runs later, on the post's result; by then the dropdown has already been closed
			// below.
			if( string.IsNullOrEmpty( error ) )
			{
				PlayerPrefs.SetInt ("gloriaUnlocked",1);
				gloria.color = Color.white;
				Game.Instance.OnAlert("Shared Successfully",false, true, 1.5f);
			}
			else
			{
				Game.Instance.OnAlert("Connection Lost:"+error,false, true, 1.5f);	
			}
		};
		p["callback"] = callback;

		Game.Instance.OnAlert("Sharing..Please wait..",true, false, 0.0f);
		FacebookHandler.Instance.Post(p);
		
		CloseUnlockChar();
	}

	public void PostToFBCallback(bool isValid, string message){
		if(isValid)
			PostToFB();
	}

	public void PostToTwitter(){
		// This path does not store the unlock key; when not logged in, it only starts a login.
		if(TwitterHandler.Instance.isLoggedIn()){
			TwitterHandler.Instance.postStatusUpdate("I have just unlocked Gloria! Play Sea World Saga now!");
		}else{
			// login to Twitter
			TwitterHandler.Instance.Login();
		}
	}
}
