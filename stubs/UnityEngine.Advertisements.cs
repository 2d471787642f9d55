// A plain stand-in for the Unity Ads service (UnityEngine.Advertisements), which can't be had here:
// it is ready once initialised with a game id, and an ad "plays" for a few seconds of game time.
namespace UnityEngine.Advertisements {

	public static class Advertisement {
		const float adSeconds = 3;
		public static readonly bool isSupported = true;
		static string gameId;
		static float showEnd;

		public static bool isShowing {
			get { return Time.time < showEnd; }
		}

		public static void Initialize(string appId, bool testMode){
			gameId = appId;
		}

		public static bool IsReady(){
			return !string.IsNullOrEmpty(gameId);
		}

		public static void Show(){
			if(IsReady()) showEnd = Time.time + adSeconds;
		}
	}
}
