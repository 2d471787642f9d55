using UnityEngine;
using TouchScript.Gestures;
using UnityEngine.SceneManagement;


public class HideSeekButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnEnable(){
		GetComponent<TapGesture>().Tapped += tappedHandler;
	}
	private void OnDisable(){
		GetComponent<TapGesture>().Tapped -= tappedHandler;
	}
	
	/// <summary>
	/// Any tap loads the "HideAndSeek" scene.
	/// </summary>
	void tappedHandler(object sender, System.EventArgs e){
		SceneManager.LoadScene("HideAndSeek");
	}
}
