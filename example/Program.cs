using System;
using UnityEngine;
using Norvivia.MiniJSON;

// The start: registers the levels, loads the select screen, then plays typed commands, one a line.
Levels.Register();
Application.LoadLevel(1);
Levels.Settle();
Show();
string line;
while((line = Console.ReadLine()) != null) {
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if(w.Length == 0)
		continue;
	if(w[0] == "quit")
		break;
	switch(w[0]) {
	case "click":
		GameObject g = w.Length > 2 ? GameObject.Find(w[1]) : null;
		if(g)
			g.SendMessage(w[2], w.Length > 3 ? (object)int.Parse(w[3]) : null);
		else
			Console.WriteLine("no such object");
		break;
	case "tap": Host.Press(); break;
	case "hit": Levels.Touch("Obstacle"); break;
	case "gap": Levels.Touch("Gap"); break;
	case "plankton": Levels.Touch("Plankton"); break;
	case "wait": Host.Step((int)(float.Parse(w[1]) / Time.deltaTime)); break;
	case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
	case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
	default: Console.WriteLine("commands: click OBJECT METHOD [NUMBER], tap, hit, gap, plankton, wait SECONDS, offline, online, quit"); break;
	}
	Levels.Settle();
	Show();
}
Host.Reset();

// One line of what the screen shows.
static void Show(){
	string s = "> level " + Application.loadedLevel + " | " + Game.Instance.inGameState;
	InGameUIEvents ui = (InGameUIEvents)UnityEngine.Object.FindObjectOfType(typeof(InGameUIEvents));
	if(ui)
		s += " | lives " + ui.lifeLabel.text + " | gaps " + ui.ObstacleCount + (ui.gameOverPanel.activeSelf ? " | GAME OVER" : "");
	AudioSource music = AudioManager.defaultEmitter;
	s += " | music " + (music.isPlaying ? music.clip.name + " at " + music.volume : "off");
	GameObject unlock = GameObject.Find("Dropdown");
	if(unlock)
		s += " | unlock dropdown at y " + unlock.transform.localPosition.y;
	if(Game.Instance.alert.gameObject.activeSelf)
		s += " | alert: " + Game.Instance.alert.text;
	FacebookHandler fb = FacebookHandler.Instance;
	s += " | facebook " + fb.status;
	if(fb.requestsJSONObject != null)
		s += ", " + ((System.Collections.ArrayList)fb.requestsJSONObject.hashtableFromJson()["data"]).Count + " app requests";
	Console.WriteLine(s);
}
