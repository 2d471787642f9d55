/*
 * Moves this object around a loop of waypoints and scores taps on it. Update steers the Rigidbody
 * toward the current waypoint and sets the animator's esquerda flag at waypoint 4, clearing it at
 * waypoint 11. It shows the hidden sprites again once no object tagged explosion remains. A tap on
 * the visible body spawns effect, hides the body along with barbatana and cauda, plays splash and
 * adds 5 points, saving the best under BestWhale.
 */
using UnityEngine;
using TouchScript.Gestures;
using UnityEngine.UI;

public class Bird : MonoBehaviour {


	public float velocidade;
	private int score;
	private int bestScore;
	public Transform[] wayPoints;
	private int currentWaypoint;
	private Vector3 velocity;

	public GameObject tapObject;
	public GameObject effect;
	public Animator anim;
	public GameObject barbatana;
	public GameObject cauda;
	public AudioClip splash;
	public GameObject scoreGO;
	public GameObject bestGO;

	// Use this for initialization
	void Start () {
		currentWaypoint = 0;
		score = 0;
		bestScore = PlayerPrefs.GetInt("BestWhale");
		bestGO.GetComponent<Text>().text = "Best Score: " + bestScore;
	}
	
	// Update is called once per frame
	void Update () {
		// After the last waypoint it wraps back to the first, so the path loops.
		if(currentWaypoint == wayPoints.Length){
			currentWaypoint = 0;
		}

		if(currentWaypoint == 4){
			anim.SetBool("esquerda",true);
		}
		
		if(currentWaypoint == 11){
			anim.SetBool("esquerda",false);
		}

		if(currentWaypoint < wayPoints.Length){
			Vector3 pos = wayPoints[currentWaypoint].position;

			Vector3 relativePos = pos - transform.position;

			velocity = GetComponent<Rigidbody>().velocity;
			
			// Within 1 unit the waypoint counts as reached and the current velocity is kept for
			// this frame. Otherwise the object heads straight at the waypoint, e.g. offset (3,4,0)
			// with velocidade 2 gives velocity (1.2,1.6,0).
			if(relativePos.magnitude < 1){
				currentWaypoint++;
			}
			else{
				velocity = relativePos.normalized * velocidade;
			}

			GetComponent<Rigidbody>().velocity = velocity;

			if(currentWaypoint < wayPoints.Length ){
				Quaternion rotation = Rotation2D.SmoothLookAt(transform, wayPoints[currentWaypoint].position, Vector3.forward, velocidade);
				// Zeroing x and y leaves only the z component, which keeps the turn in the 2D
				// plane.
				rotation.x = 0;
				rotation.y = 0;
				transform.rotation = rotation;
			}
		}
		searchExplosion();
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
			barbatana.GetComponent<SpriteRenderer>().enabled = false;
			cauda.GetComponent<SpriteRenderer>().enabled = false;

			if (splash != null) {
				GetComponent<AudioSource>().PlayOneShot(splash);
			}

			if(score < 99999){
				score = score + 5;
				scoreGO.GetComponent<Text>().text = "Score: " + score;
				if(bestScore<score){
					bestScore = score;
					PlayerPrefs.SetInt("BestWhale", bestScore);
					bestGO.GetComponent<Text>().text = "Best Score: " + bestScore;
				}
			}
		}
	}

	void searchExplosion(){
		// The body stays hidden, and taps do nothing, until no object tagged explosion exists.
		if(!GetComponent<Renderer>().enabled){
			if(GameObject.FindGameObjectsWithTag("explosion").Length == 0){
				GetComponent<Renderer>().enabled = true;
				barbatana.GetComponent<SpriteRenderer>().enabled = true;
				cauda.GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}
}
