using UnityEngine;
using System.Collections;

/// <summary>
/// Kept across levels: the chosen character, the run's state, level loading and the alert panel.
/// </summary>
public class Game : MonoBehaviour {
	public static Game Instance;

	public int characterIndex;
	public InGameState inGameState;
	public bool isLoading;
	public UILabel alert;
	public GameObject waiting;

	void Awake(){
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void IChoose(int index){
		characterIndex = index;
	}

	public void LoadLevel(int level){
		isLoading = true;
		Application.LoadLevel(level);
	}

	void OnLevelWasLoaded(int level){
		isLoading = false;
	}

	public void OnAlert(string message, bool isWaiting, bool autoHide, float hideAfter){
		StopCoroutine("HideAlert");
		alert.text = message;
		alert.gameObject.SetActive(true);
		waiting.SetActive(isWaiting);
		if(autoHide)
			StartCoroutine("HideAlert", hideAfter);
	}

	IEnumerator HideAlert(float hideAfter){
		yield return new WaitForSeconds(hideAfter);
		alert.gameObject.SetActive(false);
	}

	public void PlayEnding(){
		inGameState = InGameState.FishReachEnd;
		LoadLevel(3);
	}
}
