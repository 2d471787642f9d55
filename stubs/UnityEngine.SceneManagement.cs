// A plain stand-in for Unity's scene management (UnityEngine.SceneManagement): only what the scripts
// of src/ call.
namespace UnityEngine.SceneManagement {

	public static class SceneManager {

		/// <summary>
		/// The scene loads at the end of the frame, through the host's set-up of that name.
		/// </summary>
		public static void LoadScene(string sceneName){
			Player.loading = sceneName;
		}
	}
}
