using UnityEngine;

public class CharacterLoader : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Prefab name comes from the chosen index, e.g. index 2 loads "Character2" from Resources.
		Instantiate(Resources.Load<GameObject>("Character"+Game.Instance.characterIndex));
	
	}
	

}
