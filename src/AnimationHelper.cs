using UnityEngine;

/// <summary>
/// Keeps the sprite animation off until EnabledAnimation is called.
/// </summary>
public class AnimationHelper : MonoBehaviour {
	
	public UISpriteAnimation _animation;
	
	// Use this for initialization
	void Start () {
		_animation.enabled = false;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void EnabledAnimation()
	{
		_animation.enabled = true;
	}
}
