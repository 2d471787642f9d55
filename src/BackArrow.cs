using UnityEngine;
using TouchScript.Gestures;
using UnityEngine.SceneManagement;

public class BackArrow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Subscribing here and removing in OnDisable keeps a disabled arrow from loading scenes.
	/// </summary>
	private void OnEnable(){
		GetComponent<TapGesture>().Tapped += tappedHandler;
	}
	private void OnDisable(){
		GetComponent<TapGesture>().Tapped -= tappedHandler;
	}

	/// <summary>
	/// Any tap returns to the "Main" scene.
	/// </summary>
	void tappedHandler(object sender, System.EventArgs e){
		SceneManager.LoadScene("Main");
	}
}
