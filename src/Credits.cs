/*
 * Fits sr to the main orthographic camera view at Start, in the same way as Background, without
 * keeping the sprite's aspect ratio.
 */
using UnityEngine;

public class Credits : MonoBehaviour {


	public SpriteRenderer sr;
	

	// Use this for initialization
	void Start () {
		resizeSpriteToScreen();
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnGUI()
	{
		
	}

	void resizeSpriteToScreen() {
		// If no sprite renderer is assigned, the transform keeps its current scale.
		if (sr == null)
			return;
		
		transform.localScale = new Vector3(1, 1, 1);
		
		var width = sr.sprite.bounds.size.x;
		var height = sr.sprite.bounds.size.y;
		
		var worldScreenHeight = Camera.main.orthographicSize * 2.0;
		// World width follows the screen aspect, so a 1920x1080 screen with a view height of 10
		// gives a width of 17.78.
		var worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		
		var widthScale = (float)(worldScreenWidth / width);
		var heightScale = (float)(worldScreenHeight / height);
		transform.localScale = new Vector3(widthScale, heightScale, 1);
	}
}
