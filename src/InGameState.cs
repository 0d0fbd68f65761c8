public enum InGameState
{
	TapToSwim,
	FishCanSwim,
	FishDied,
	FishReachEnd
}
