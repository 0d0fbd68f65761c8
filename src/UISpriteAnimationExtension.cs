/// <summary>
/// Plays a sprite animation once from its first frame.
/// </summary>
public static class UISpriteAnimationExtension {
	public static void Play(UISpriteAnimation animation){
		animation.loop = false;
		animation.Reset();
		animation.enabled = true;
	}
}
