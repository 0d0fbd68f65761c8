/*
 * Lazily creates a single hidden component that survives scene loads to host GraphObject
 * coroutines.
 */
using UnityEngine;

public class GraphObjectSurrogate : MonoBehaviour
{
    private static GraphObjectSurrogate instance;
	
	public static GraphObjectSurrogate Instance {
		get {
			// Unity's bool check also treats a destroyed instance as missing, so a new one is
			// created.
			if ( !instance ){
				GameObject go = new GameObject("GraphObjectSurrogate");
				instance = go.AddComponent<GraphObjectSurrogate>();
                DontDestroyOnLoad(instance);
			}
			
			return instance;
		}
	}
}
