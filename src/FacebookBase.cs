/*
 * Keeps a Facebook session's state and fetches Graph API data for it as a Unity component. Each
 * private coroutine builds a Graph path from userId and accessToken and hands it to a GraphObject.
 * It then waits a frame at a time until the request is done and stores the raw JSON text. On
 * success it either moves the status to LoggedIn or raises a response event with the parsed
 * Hashtable; on failure it raises the event with a FacebookException. Init subscribes the default
 * handlers, so responses reach them only after Init has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Norvivia.MiniJSON;
using Norvivia.Exceptions;

public class FacebookBase : MonoBehaviour {
	/// <summary>
	/// Shown callers pass either a parsed table with a null exception (success) or a null table
	/// with an exception (failure).
	/// </summary>
	protected delegate void ApiResponse(Hashtable graphObject, FacebookException e);
	
	protected event ApiResponse OnGetFriendsResponse;
	protected event ApiResponse OnGetRequestsResponse;
	
	public enum SessionStatus
	{
		None,
		LogInWithReadPermission,
		AskPublishPermission,
		LoggedIn,
		SessionNotExpired
	}
	
	protected string appId;
	protected string appSecret;
	protected string accessToken;
	protected string appAccessToken;
	
	public List<string> readPermissions = new List<string>();
	public List<string> publishPermissions = new List<string>();
	
	public SessionStatus status { get; protected set; }
	
	public string userId { get; private set; }
	public string userJSONObject { get; private set; }
	public string friendsJSONObject { get; private set; }
	public string requestsJSONObject { get; private set; }
	
	public virtual void OnApplicationPause(bool isPause){
	}
	
	[ContextMenu("Init")]
	public virtual void Init(){
		// The app token joins app id and secret with a pipe, e.g. appId "123" and appSecret "abc"
		// give "123|abc".
		appAccessToken = appId+"|"+appSecret;
		
		// Handlers are added with +=, so calling Init twice makes each handler run twice per
		// response.
		OnGetFriendsResponse += OnGetFriend;
		OnGetRequestsResponse += OnGetRequests;
	}
	
	public virtual void UpdateStatus(SessionStatus _status){
		Debug.Log(status + "====>" + _status);
		status = _status;
		Debug.Log("status:"+status);
	}
	
	[ContextMenu("Login")]
	public virtual void Login(){
	}

	IEnumerator _LogIn(){
		UpdateStatus(SessionStatus.LogInWithReadPermission);

		// Waiting on the started coroutine suspends login until the user request ends; if that
		// request fails, status stays LogInWithReadPermission.
		yield return StartCoroutine("_GetUser");
		
		StopCoroutine("_ILogIn");
	}
	
	public virtual void Logout(){
		
	}
	
	[ContextMenu("GetUser")]
	public virtual void GetUser(){
	}
	
	IEnumerator _GetUser(){
		// The path is relative because GraphObject prepends graphURL; e.g. userId "42" and token
		// "t" give "42?access_token=t".
		string path = userId+"?access_token="+accessToken;

		GraphObject go = new GraphObject(path);
		
		// Polling once per frame keeps the main thread running while the request is in flight.
		while(!go.isDone) {
			yield return new WaitForEndOfFrame();
		}
		
		// On error the stored JSON keeps its previous value and the status does not change.
		if(go.error == null) {
			userJSONObject = go.text;
			Debug.Log("userJSONObject:\n"+userJSONObject);
			
			UpdateStatus(SessionStatus.LoggedIn);
		} else {
			Debug.Log(go.error);
		}
		
		StopCoroutine("_GetUser");
	}
	
	
	[ContextMenu("GetRequests")]
	public virtual void GetRequests(){
		
	}
	
	IEnumerator _GetRequests(){
		string path = userId+"/apprequests"+"?access_token="+accessToken;
		
		GraphObject go = new GraphObject(path);
		
		while(!go.isDone) {
			yield return new WaitForEndOfFrame();
		}
		
		if(go.error == null) {
			requestsJSONObject = go.text;
			Debug.Log("requestsJSONObject:\n"+requestsJSONObject);
			
			// The event is null until a handler is subscribed, for example by Init.
			if (OnGetRequestsResponse!=null) {
				// hashtableFromJson yields null when the top-level JSON is not an object, so a
				// handler can receive a null table together with a null exception.
				OnGetRequestsResponse(requestsJSONObject.hashtableFromJson(), null);
			}
		} else {
			Debug.Log(go.error);
			
			if (OnGetRequestsResponse!=null) {
				OnGetRequestsResponse(null, new FacebookException(go.error));
			}
		}
		
		StopCoroutine("_GetRequests");
	}
	
	[ContextMenu("GetFriends")]
	public virtual void GetFriends(){
		
	}
	
	IEnumerator _GetFriends(){
		// The query already begins with "?", so the token is appended with "&".
		string path = userId+"/friends?fields=picture,first_name,last_name"+"&access_token="+accessToken;
		
		GraphObject go = new GraphObject(path);
		
		while(!go.isDone) {
			yield return new WaitForEndOfFrame();
		}
		
		if(go.error == null) {
			friendsJSONObject = go.text;
			Debug.Log("friendsJSONObject:\n"+friendsJSONObject);
			
			if (OnGetFriendsResponse!=null) {
				OnGetFriendsResponse(friendsJSONObject.hashtableFromJson(), null);
			}
		} else {
			Debug.Log(go.error);
			
			if (OnGetFriendsResponse!=null) {
				OnGetFriendsResponse(null, new FacebookException(go.error));
			}
		}
		
		StopCoroutine("_GetFriends");
	}
	
	/// <summary>
	/// Takes the first ArrayList value found in the response and logs each element's first_name;
	/// every element is cast to Hashtable, and an element of another type throws
	/// InvalidCastException.
	/// </summary>
	public virtual void OnGetFriend(Hashtable graphObject, FacebookException e){
		if (graphObject!=null && e==null) {
			ArrayList arr = new ArrayList();

			foreach (DictionaryEntry entry in graphObject) {
				if (entry.Value.GetType()==typeof(ArrayList)) {
					arr = (ArrayList)entry.Value;
					break;
				}
			}
			
			if (arr!=null) {
				foreach (Hashtable item in arr) {
					Debug.Log (item["first_name"]);
				}
			}
		}
	}
	
	public virtual void OnGetRequests(Hashtable graphObject, FacebookException e){
		if (graphObject!=null && e==null) {
			// Count is the number of top-level keys in the response, not the number of requests.
			Debug.Log("graphObject:"+graphObject.Count);
		}
	}
		
	public virtual bool IsLoggedIn(){
		return status==SessionStatus.LoggedIn;
	}
}
