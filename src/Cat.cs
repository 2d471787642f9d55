using UnityEngine;

public class Cat : MonoBehaviour {

	private Vector3 pos;
	private Vector3 worldPos;

	private float x;
	private float y;

	// Use this for initialization
	void Start () {
		// Scale factors from a 1024x768 layout; example: at 2048x1536 the point (850,200) becomes
		// (1700,400).
		x = Screen.width / 1024f;
		y = Screen.height / 768f;
		pos = new Vector3(850*x, 200*y, 0);
		worldPos = Camera.main.ScreenToWorldPoint(pos);
		// Flattened to z 0 so it sits on the 2D plane regardless of camera depth.
		worldPos.z = 0;
		transform.position = worldPos;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
	}


}
