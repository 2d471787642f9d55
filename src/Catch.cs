/*
 * Runs one wandering target of the catch game. While inGame it drifts in random directions inside
 * the min/max bounds, but on every third direction interval it spins in place instead. A tap hides
 * it, adds 5 to the running total kept in PlayerPrefs under CatchScore, updates BestCatch, moves
 * it to the origin and sends ContaMais to the GameController object. It reappears after its wait,
 * or when setInGame is sent, as CatchRestart's RestartCatches does.
 */
using UnityEngine;
using TouchScript.Gestures;
using UnityEngine.UI;


public class Catch : MonoBehaviour {

	#region Atributes
	public float maxX;
	public float minX;
	
	public float maxY;
	public float minY;

	public bool inGame;
	public float velocidade;
	private int score;
	private int bestScore;
	
	public GameObject effect;

	public AudioClip pointSound;

	public GameObject scoreGO;
	public GameObject bestGO;

	public float timeLimit;
	private float espera;

	private float tChange;
	private float randomX;
	private float randomY;

	private bool roda;
	private int conta;

	#endregion
	// Use this for initialization
	void Start () {
		roda = false;
		conta = 0;
		inGame = true;
		score = 0;
		// The total lives in PlayerPrefs, so every Catch instance adds to the same score, and each
		// Start resets it.
		PlayerPrefs.SetInt("CatchScore",0);
		bestScore = PlayerPrefs.GetInt("BestCatch");
		bestGO.GetComponent<Text>().text = "Best Score: " + bestScore;

	}
	
	// Update is called once per frame
	void Update () {
		if(inGame){
			moveAleatorio();
		}
		else{
			// Counts down only while above 1, then reappears; each catch refills it from timeLimit.
			if(espera>1){
				espera = espera - Time.deltaTime;
			}
			else{
				setInGame();
			}
		}
	}

	void moveAleatorio(){

		if (Time.time >= tChange) {
			randomX = Random.Range (-2f, 2f);
			randomY = Random.Range (-2f, 2f);
			tChange = Time.time + Random.Range (0.5f, 1.5f);
			conta++;
			// Counts direction intervals: the first two move, the third spins, then the count
			// restarts.
			if(conta == 3){
				roda = true;
				conta = 0;
			}
			else{
				roda = false;
			}
		}

		if(!roda){
			Vector3 destination =new  Vector3(randomX,randomY,0);
			destination = destination * velocidade * Time.deltaTime;
			// Translate works in local space, so after a spin the motion follows the rotated axes.
			transform.Translate (destination);

			// A component at or past a bound is reversed, and the clamp below pulls the position
			// back inside.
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

		else{
			transform.Rotate(Vector3.forward * Time.deltaTime * 200);
		}
	}

	void setInGame(){
		GetComponent<Renderer>().enabled=true;
		inGame = true;
	}

	private void OnEnable(){
		GetComponent<TapGesture>().Tapped += tappedHandler;
	}
	private void OnDisable(){
		GetComponent<TapGesture>().Tapped -= tappedHandler;
	}
	
	void tappedHandler(object sender, System.EventArgs e){
		if(GetComponent<Renderer>().enabled && inGame){
			GameObject go = Instantiate(effect);
			go.transform.position = transform.position;
			GetComponent<Renderer>().enabled = false;
			inGame = false;
			// With timeLimit 5, the target stays hidden for about 4 seconds.
			espera = timeLimit;
			
			if(pointSound != null){
				GetComponent<AudioSource>().PlayOneShot(pointSound);
			}
			
			if(score < 99999){
				score = PlayerPrefs.GetInt("CatchScore");
				score = score + 5;
				PlayerPrefs.SetInt("CatchScore",score);
				scoreGO.GetComponent<Text>().text = "Score: " + score;
				if(bestScore<score){
					bestScore = score;

					PlayerPrefs.SetInt("BestCatch",bestScore);
					bestGO.GetComponent<Text>().text = "Best Score: " + bestScore;

				}
			}

			transform.position = new Vector3(0,0,0);
			GameObject.FindWithTag("GameController").SendMessage("ContaMais");
		}
	}
}
