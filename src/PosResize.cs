using UnityEngine;

/// <summary>
/// Places the object from a point given in 1024x768 screen pixels, scaled to the real screen.
/// </summary>
public class PosResize : MonoBehaviour {

	private float x;
	private float y;
	private Vector3 newPos;
	private Vector3 worldPos;
	public Vector3 position;

	// Use this for initialization
	void Start () {
		x = Screen.width / 1024f;
		y = Screen.height / 768f;
		// Example: (512,384) on 2048x1536 becomes (1024,768), the screen center.
		newPos = new Vector3(position.x*x, position.y*y, position.z);
		worldPos = Camera.main.ScreenToWorldPoint(newPos);
		worldPos.z = 0;
		transform.position = worldPos;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
