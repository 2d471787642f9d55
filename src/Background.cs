/*
 * Stretches the sprite sr to fill the main orthographic camera view once at Start, scaling width
 * and height separately.
 */
using UnityEngine;

public class Background : MonoBehaviour {

	public SpriteRenderer sr;

	// Use this for initialization
	void Start () {
		resizeSpriteToScreen();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void resizeSpriteToScreen() {
		if (sr == null)
			return;
		
		transform.localScale = new Vector3(1, 1, 1);
		
		var width = sr.sprite.bounds.size.x;
		var height = sr.sprite.bounds.size.y;
		
		// Example: orthographicSize 5 on a 1024x768 screen gives a view of 10 by 13.33 world
		// units, so a 2x1 sprite gets scale 6.67, 10.
		var worldScreenHeight = Camera.main.orthographicSize * 2.0;
		var worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		
		var widthScale = (float)(worldScreenWidth / width);
		var heightScale = (float)(worldScreenHeight / height);
		transform.localScale = new Vector3(widthScale, heightScale, 1);
	}
}
