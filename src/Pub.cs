/*
 * Shows a UI ad image and button while show is set and an ad is ready, cycling the image through
 * ad1, ad2 and ad3 every 2 seconds; touchPub plays the ad. Awake initializes Advertisement with
 * the iOS or the Android id, chosen by the iOS flag.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Pub : MonoBehaviour {
	public Image img;
	public Button but;
	
	public Sprite ad1;
	public Sprite ad2;
	public Sprite ad3;


	public bool show;
	public string iOSAd;
	public string androidAd;

	public bool iOS;
	
	private string adId;
		
	public bool finalMode = false;

	private float timeleft = 2.0f;

	// Use this for initialization
	void Start () {
	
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
			img.enabled=false;
			but.enabled=false;
		}
		else{
			if(!Advertisement.IsReady()){
				img.enabled=false;
				but.enabled=false;
			}
			else{
				img.enabled=true;
				but.enabled=true;
			}
		}


		// Sprite cycling runs only while an ad is ready and show is set; otherwise the timer
		// pauses.
		if(Advertisement.IsReady()){
			if(show){
				img.enabled=true;
				but.enabled=true;
				changeSprite();
			}
		}
		else{
			if(!show){
				img.enabled=false;
				but.enabled=false;
			}
		}
	}

	void changeSprite(){
		timeleft = timeleft - Time.deltaTime;
		if(timeleft < 0){
			if(img.sprite == ad1){
				img.sprite = ad2;
			}
			else if(img.sprite == ad2){
				img.sprite = ad3;
			}
			else{
				img.sprite = ad1;
			}
			timeleft = 2.0f;
		}
	}

	public void touchPub(){
		if(Advertisement.IsReady () && show){
			Advertisement.Show();
		}
	}
}
