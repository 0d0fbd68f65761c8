// Stand-in for the Chartboost ad binding, an ad service not rebuilt: it keeps what it was told, and no ad ever shows here.
namespace Chartboost
{
	public static class CBBinding
	{
		public static string appId, appSignature;
		public static bool paused, destroyed;

		public static void init(string id, string signature) { appId = id; appSignature = signature; destroyed = false; }
		public static void pause(bool isPaused) { paused = isPaused; }
		public static void destroy() { destroyed = true; }
		public static bool isImpressionVisible() { return false; }
	}
}
