/*
 * World-space version of Pub: a sprite ad placed from a 1024x768 reference layout. It is shown
 * with its collider only while show is set and an ad is ready, cycles ad1, ad2 and ad3 every 2
 * seconds, and plays the ad when tapped. Awake picks the iOS or Android id and initializes
 * Advertisement before Start runs.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using TouchScript.Gestures;

public class Publicidade : MonoBehaviour {

	public Sprite ad1;
	public Sprite ad2;
	public Sprite ad3;

	public SpriteRenderer sr;

	public bool show;
	public string iOSAd;
	public string androidAd;
	
	public bool iOS;
	
	private string adId;

	public bool finalMode = false;

	private Rect position;
	private Vector3 pos;
	private Vector3 worldPos;
	
	private Vector2 resolution;

	private float x;
	private float y;


	private Rect pubPos;

	private float timeleft = 2.0f;


	// Use this for initialization
	void Start () {
		resolution = new Vector2 (Screen.width, Screen.height);

		// Reference scale example: on a 2048x1536 screen the point (130, 420) becomes (260, 840)
		// in pixels before it is converted to world space.
		x = Screen.width / 1024f;
		y = Screen.height / 768f;

		position = new Rect (x*850, y*600, x*50, y*50);

		pos = new Vector3(130*x, 420*y, 0);
		worldPos = Camera.main.ScreenToWorldPoint(pos);
		// z is forced to 0 so the sprite sits in the z=0 plane.
		worldPos.z = 0;

		pubPos = new Rect(x*50, y*250, x*160, y*170);

		transform.position= worldPos;
	}

	void Awake (){
		
		if (Advertisement.isSupported) {
			if(iOS){
				adId = iOSAd;
			}
			else{
				adId = androidAd;
			}
			
			Advertisement.Initialize(adId,finalMode);
			
		} 
		else {
			Debug.Log("Platform not supported");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!show){
			sr.enabled=false;
			GetComponent<Collider>().enabled = false;
		}
		else{
			if(!Advertisement.IsReady()){
				sr.enabled=false;
				GetComponent<Collider>().enabled = false;
			}
			else{
				sr.enabled=true;
				GetComponent<Collider>().enabled = true;
			}
		}


		// When an ad is ready and show is set, this block only cycles the sprite, since the
		// collider was already enabled above.
		if(Advertisement.IsReady()){
			if(show){
				sr.enabled=true;
				changeSprite();
			}
		}
		else{
			if(!show){
				sr.enabled=false;
				GetComponent<Collider>().enabled = false;
			}
		}
	}

	void changeSprite(){
		timeleft = timeleft - Time.deltaTime;
		if(timeleft < 0){
			if(sr.sprite == ad1){
				sr.sprite = ad2;
			}
			else if(sr.sprite == ad2){
				sr.sprite = ad3;
			}
			else{
				sr.sprite = ad1;
			}
			timeleft = 2.0f;
		}
	}

	private void OnEnable(){
		GetComponent<TapGesture>().Tapped += tappedHandler;
	}
	private void OnDisable(){
		GetComponent<TapGesture>().Tapped -= tappedHandler;
	}
	
	void tappedHandler(object sender, System.EventArgs e){
		// Taps are ignored unless an ad is ready and show is set.
		if(Advertisement.IsReady () && show){
			Advertisement.Show();
		}
	}
}
