/*
 * Moves a dot randomly inside the min/max bounds and scores taps on it. Every 0.5 to 1.5 seconds
 * it picks a new velocity, each component in -2 to 2, scaled by velocidade. A tap on the visible
 * dot spawns effect, hides the dot, plays pointSound and adds 5 points, saving the best under
 * BestLaser. The dot keeps moving while hidden and reappears once no object tagged explosion
 * remains.
 */
using UnityEngine;
using TouchScript.Gestures;
using UnityEngine.UI;

public class RedDot : MonoBehaviour {

	public float maxX;
	public float minX;
	
	public float maxY;
	public float minY;

	private int score;
	private int bestScore;

	public float velocidade;

	public AudioClip pointSound;

	private float tChange;
	private float randomX;
	private float randomY;
	
	public GameObject effect;

	public GameObject scoreGO;
	public GameObject bestGO;

	// Use this for initialization
	void Start () {
		score = 0;
		
		bestScore = PlayerPrefs.GetInt("BestLaser");
		
		bestGO.GetComponent<Text>().text = "Best Score: " + bestScore;
	}
	
	// Update is called once per frame
	void Update () {
		moveAleatorio();
		searchExplosion();
	}

	void moveAleatorio(){
		
		if (Time.time >= tChange) {
			randomX = Random.Range (-2f, 2f);
			randomY = Random.Range (-2f, 2f);
			tChange = Time.time + Random.Range (0.5f, 1.5f);
		}

		Vector3 destination =new  Vector3(randomX,randomY,0);
		// Example: randomX 1.5, velocidade 2 and a 0.02 second frame move the dot 0.06 units along
		// x.
		destination = destination * velocidade * Time.deltaTime;
		transform.Translate (destination);
		
		// At or past a bound the component is reversed, so the next frames head back inward; the
		// clamp below keeps this frame's position inside.
		if(transform.position.x >= maxX || transform.position.x <= minX){
			randomX = -randomX;
		}
		
		if(transform.position.y >= maxY || transform.position.y <= minY){
			randomY = - randomY;
		}

		Vector3 pos = new Vector3();
		pos.x = Mathf.Clamp (transform.position.x, minX, maxX);
		pos.y = Mathf.Clamp (transform.position.y, minY, maxY);
		pos.z = 0;
		transform.position = pos;
		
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


			if(pointSound != null){
				GetComponent<AudioSource>().PlayOneShot(pointSound);
			}
			
			// Once the score reaches 99999, taps still hide the dot but add nothing.
			if(score < 99999){
				score = score + 5;
				scoreGO.GetComponent<Text>().text = "Score: " + score;
				if(bestScore<score){
					bestScore = score;
					PlayerPrefs.SetInt("BestLaser", bestScore);
					bestGO.GetComponent<Text>().text = "Best Score: " + bestScore;
				}
			}
		}
	}

	void searchExplosion(){
		if(!GetComponent<Renderer>().enabled){
			if(GameObject.FindGameObjectsWithTag("explosion").Length == 0){
				GetComponent<Renderer>().enabled = true;
			}
		}
	}
}
