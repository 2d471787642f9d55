/*
 * Drives the three-animal game. Every 1.5 to 2.5 seconds it toggles one randomly chosen Animal
 * between shown and hidden. Ponto, sent on each hit, adds 5 points and saves the best under
 * BestMouse.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mouse : MonoBehaviour {


	private int score;
	private int bestScore;
	
	public GameObject mouse;
	public GameObject bug;
	public GameObject bird;

	public GameObject scoreGO;
	public GameObject bestGO;
	private float tChange;
	
	// Use this for initialization
	void Start () {
		score = 0;
		
		bestScore = PlayerPrefs.GetInt("BestMouse");
		
		bestGO.GetComponent<Text>().text = "Best Score: " + bestScore;

	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time >= tChange) {
			// The int overload excludes the upper bound, so choice is 1, 2 or 3.
			int choice = Random.Range(1,4);
			switch(choice){
				case 1:
					mouse.GetComponent<Animal>().setInGame();
				break;
				case 2:
					bug.GetComponent<Animal>().setInGame();
				break;
				case 3:
					bird.GetComponent<Animal>().setInGame();
				break;
				case 4:
					break;
			}
			tChange = Time.time + Random.Range (1.5f, 2.5f);
		}
	}

	void Ponto(){
		// Once the total reaches 99999, hits add nothing more.
		if(score < 99999){
			score = score + 5;
			scoreGO.GetComponent<Text>().text = "Score: " + score;
			if(bestScore<score){
				bestScore = score;
				PlayerPrefs.SetInt("BestMouse", bestScore);
				bestGO.GetComponent<Text>().text = "Best Score: " + bestScore;
			}
		}
	}
}
