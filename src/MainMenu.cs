/*
 * Defers game selection until no ad is showing. Each game button stores a code, and Update loads
 * the matching scene once Advertisement.isShowing is false. Escape quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

	private int game;

	// Use this for initialization
	void Start () {
		game = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}

		// Code 0 means no choice yet; codes 1 to 4 map to Laser, Whale, Catch and HideAndSeek in
		// goGames.
		if(game != 0){
			if(!UnityEngine.Advertisements.Advertisement.isShowing){
				goGames();
			}
		}
	}


	void OnGUI()
	{
	}


	
	public void laserButton(){
		game = 1;
	}

	public void whaleButton(){
		game = 2;
	}
	public void catchButton(){
		game = 3;
	}
	public void hideButton(){
		game = 4;
	}
	public void creditsButton(){
		SceneManager.LoadScene("Credits");
	}
	public void backButton(){
		SceneManager.LoadScene("Main");
	}

	private void goGames(){
		switch(game){
		case 1:
			SceneManager.LoadScene("Laser");
			break;
		case 2:
			SceneManager.LoadScene("Whale");
			break;
		case 3:
			SceneManager.LoadScene("Catch");
			break;
		case 4:
			SceneManager.LoadScene("HideAndSeek");
			break;
		}
	}
}
