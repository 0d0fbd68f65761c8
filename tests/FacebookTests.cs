/*
 * Exercises the Facebook session handler and the character screen's share flow against the Graph
 * API server that Levels holds, running pending work with Levels.Settle before each check. Logging
 * in loads the user and the friend and request lists, and an unknown token reaches the handlers as
 * an error. Sharing adds one feed post and unlocks Gloria, while a lost connection or a rejected
 * token ends in an alert.
 */
using System.Collections;
using Norvivia.Exceptions;
using UnityEngine;
using Xunit;

public class FacebookTests : Scene {
	/// <summary>
	/// Records the exception passed to OnGetFriend so the test can read it afterwards.
	/// </summary>
	class Probe : FacebookHandler {
		public FacebookException error;
		public override void OnGetFriend(Hashtable graphObject, FacebookException e){
			error = e;
		}
	}

	[Fact]
	public void SessionLogsInAndReadsFriendsAndRequests(){
		Load(1);
		FacebookHandler fb = FacebookHandler.Instance;
		fb.Login();
		Levels.Settle();
		Assert.Equal(FacebookBase.SessionStatus.LoggedIn, fb.status);
		Assert.Contains("\"first_name\":\"Sam\"", fb.userJSONObject);
		fb.GetFriends();
		fb.GetRequests();
		Levels.Settle();
		Assert.Contains("Ann\nBen\n", output.ToString());
		Assert.Contains("graphObject:1", output.ToString());
		Assert.Contains("Play with me", fb.requestsJSONObject);
	}

	[Fact]
	public void UnknownTokenReachesTheHandlersAsAnError(){
		// Host.Add sets the probe's userAccessToken field before the step that starts it.
		Probe fb = Host.Add<Probe>(new GameObject("Probe"), "userAccessToken", "stolen");
		Host.Step();
		fb.GetUser();
		fb.GetFriends();
		Levels.Settle();
		Assert.Equal(FacebookBase.SessionStatus.None, fb.status);
		Assert.StartsWith("400", fb.error.Message);
		Assert.Null(fb.friendsJSONObject);
	}

	[Fact]
	public void SharingPostsAndUnlocksGloria(){
		Load(1);
		GraphApiServer.User player = Levels.graph.users[Levels.token];
		int posts = player.feed.Count;
		CharacterSelectEvent select = (CharacterSelectEvent)Object.FindObjectOfType(typeof(CharacterSelectEvent));
		select.PostToFBCallback(true, "");
		// The alert and the waiting panel appear at once, before the queued post is settled.
		Assert.Equal("Sharing..Please wait..", Game.Instance.alert.text);
		Assert.True(Game.Instance.waiting.activeSelf);
		Levels.Settle();
		Assert.Equal(posts + 1, player.feed.Count);
		// Key order matters: the feed entry must hold exactly these five fields, in this order.
		Assert.Equal(new[] { "message", "link", "name", "picture", "caption" }, player.feed[posts].Keys);
		Assert.Equal("Shared Successfully", Game.Instance.alert.text);
		Assert.Equal(1, PlayerPrefs.GetInt("gloriaUnlocked"));
		Wait(1.5f);
		Assert.False(Game.Instance.alert.gameObject.activeSelf);
	}

	[Fact]
	public void SharingFailsWithAnAlert(){
		Load(1);
		CharacterSelectEvent select = (CharacterSelectEvent)Object.FindObjectOfType(typeof(CharacterSelectEvent));
		// With no network the alert is set at once, without settling any request.
		Application.internetReachability = NetworkReachability.NotReachable;
		select.PostToFB();
		Assert.Equal("No Internet Connection", Game.Instance.alert.text);

		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		FacebookHandler.Instance.userAccessToken = "expired";
		// Init is called again so the handler picks up the replaced token, which the server is
		// expected to answer with 400 Bad Request.
		FacebookHandler.Instance.Init();
		select.PostToFB();
		Levels.Settle();
		Assert.Equal("Connection Lost:400 Bad Request", Game.Instance.alert.text);
	}
}
