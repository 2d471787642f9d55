/*
 * Shows or hides a tappable animal sprite and reports taps on it. Mouse's Update calls setInGame
 * to toggle it. A tap on the visible sprite spawns effect at its position, hides the sprite, plays
 * pointSound and sends Ponto to the object tagged Animal.
 */
using UnityEngine;
using TouchScript.Gestures;

public class Animal : MonoBehaviour {
	public bool inGame;
	private int score;
	public GameObject effect;
	public AudioClip pointSound;
	public AudioClip animalSound;

	// Use this for initialization
	void Start () {
		inGame = false;
		GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Toggles the sprite: when hidden it becomes visible and plays animalSound, and when visible
	/// it becomes hidden and the audio source is stopped.
	/// </summary>
	public void setInGame(){
		if(!inGame){
			GetComponent<Renderer>().enabled=true;
			inGame = true;
			GetComponent<AudioSource>().PlayOneShot(animalSound);
		}
		else{
			GetComponent<Renderer>().enabled=false;
			inGame = false;
			GetComponent<AudioSource>().Stop();
		}
	}

	private void OnEnable(){
		GetComponent<TapGesture>().Tapped += tappedHandler;
	}
	private void OnDisable(){
		GetComponent<TapGesture>().Tapped -= tappedHandler;
	}

	void tappedHandler(object sender, System.EventArgs e){
		if(GetComponent<Renderer>().enabled){
			GameObject go = Instantiate(effect);
			go.transform.position = transform.position;
			GetComponent<Renderer>().enabled = false;
			inGame = false;

			if(pointSound != null){
				GetComponent<AudioSource>().PlayOneShot(pointSound);
			}

			GameObject.FindWithTag("Animal").SendMessage("Ponto");
		}
	}
}
