using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's Facebook component: kept across levels, its hooks start FacebookBase's coroutines.
/// </summary>
public class FacebookHandler : FacebookBase {
	public static FacebookHandler Instance;

	public string facebookAppId;
	public string facebookAppSecret;
	public string userAccessToken;

	void Awake(){
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start(){
		Init();
	}

	public override void Init(){
		appId = facebookAppId;
		appSecret = facebookAppSecret;
		accessToken = userAccessToken;
		base.Init();
	}

	public override void Login(){
		StartCoroutine("_LogIn");
	}

	public override void GetUser(){
		StartCoroutine("_GetUser");
	}

	public override void GetRequests(){
		StartCoroutine("_GetRequests");
	}

	public override void GetFriends(){
		StartCoroutine("_GetFriends");
	}

	/// <summary>
	/// Posts p's fields to the feed, then calls p["callback"] with the error and the reply.
	/// </summary>
	public void Post(Dictionary<string, object> p){
		StartCoroutine(_Post(p));
	}

	IEnumerator _Post(Dictionary<string, object> p){
		WWWForm form = new WWWForm();
		foreach(KeyValuePair<string, object> field in p) {
			if(field.Key != "callback")
				form.AddField(field.Key, field.Value.ToString());
		}
		form.AddField("access_token", accessToken);

		GraphObject go = new GraphObject("me/feed", form);

		while(!go.isDone) {
			yield return new WaitForEndOfFrame();
		}

		System.Action<string, object> callback = p["callback"] as System.Action<string, object>;
		if(callback != null)
			callback(go.error, go.text);
	}
}
