// Stand-in for Unity: time, input, prefs, logging, levels, assets, camera, audio and 2D physics as the scripts call them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime = 0.02f;
		public static float time;
	}

	public enum KeyCode { Space }

	public static class Input
	{
		internal static bool down;
		public static bool GetKeyDown(KeyCode key) { return down; }
		public static bool GetMouseButtonDown(int button) { return down && button == 0; }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static float GetFloat(string key, float value = 0) { return prefs.ContainsKey(key) ? (float)prefs[key] : value; }
		public static int GetInt(string key, int value = 0) { return prefs.ContainsKey(key) ? (int)prefs[key] : value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int loadedLevel = -1;
		public static void LoadLevel(int level) { Host.pendingLevel = level; }
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
	}

	public static class Resources
	{
		public static Object Load(string path) { Object o; return Host.assets.TryGetValue(path, out o) ? o : null; }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		public static Camera main
		{
			get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g ? g.GetComponent<Camera>() : null; }
		}

		// An orthographic camera looking down z, its view spread over its rect of the screen.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float h = orthographicSize * 2, w = h * Screen.width * rect.width / (Screen.height * rect.height);
			Vector3 d = p - transform.position;
			return new Vector3((rect.x + (d.x / w + 0.5f) * rect.width) * Screen.width, (rect.y + (d.y / h + 0.5f) * rect.height) * Screen.height, d.z);
		}
	}

	// A device stand-in: keeps its state and prints what would be heard.
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length = 1) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float volume = 1, minDistance = 1;
		bool playing;

		public bool isPlaying { get { return playing && enabled; } }

		public void Play()
		{
			playing = enabled;
			if (playing) Debug.Log("[audio] play " + (clip ? clip.name : "nothing") + " at " + volume + (loop ? ", looping" : ""));
		}

		public void Stop() { playing = false; Debug.Log("[audio] stop " + (clip ? clip.name : "nothing")); }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			if (enabled) Debug.Log("[audio] one-shot " + clip.name + " at " + volume * volumeScale);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("[audio] " + clip.name + " at " + position); }
	}

	public class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public float gravityScale = 1;
		public Vector2 velocity;
		public void AddForce(Vector2 force) { velocity += force * 0.02f; }
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public class Collider : Component { }

	public class Collision2D
	{
		public GameObject gameObject;
		public Collision2D(GameObject other) { gameObject = other; }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public class SerializeField : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	public class ContextMenu : Attribute { public ContextMenu(string item) { } }
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}
