using UnityEngine;
using System.Collections;


/// <summary>
/// Draws score and best score with OnGUI and re-enables every "Catch"-tagged object after all have
/// been counted.
/// </summary>
public class CatchRestart : MonoBehaviour {

	public GameObject[] catchObjects;
	private int conta;

	public int score;
	public int bestScore;

	/// <summary>
	/// Color takes 0-1 components.
	/// </summary>
	private Color cor = new Color(55/255f,103/255f, 122/255f);

	
	private float x;
	private float y;


	public Font pontuacao;
	private float Ratio;
	//posicionamento do score
	private Rect[] target;
	//estilo
	private GUIStyle guiStyle; //create a new variable
	private Color labelTextColor;
	private float fontSize;

	// Use this for initialization
	void Start () {
		x = Screen.width / 1024f;
		y = Screen.height / 768f;
		
		target = new Rect[2];
		// Label rectangles laid out for 1024x768 and scaled by the screen ratio.
		target[0] = new Rect(80*x, 0 * y,400 * x,80 * y);
		target[1] = new Rect(500*x, 0 * y,400 * x,80 * y);
		
		conta = 0;
		score = 0;
		bestScore = PlayerPrefs.GetInt("BestCatch");

	}
	
	// Update is called once per frame
	void Update () {
		// One coroutine a round: the count starts again as it starts.
		if(conta == catchObjects.Length){
			conta = 0;
			StartCoroutine (RestartCatches (4.0f));
		}
	}

	/// <summary>
	/// Sent by each Catch when it is caught.
	/// </summary>
	private void ContaMais(){
		conta++;
		if(score < 99999){
			score = score + 5;
			if(bestScore<score){
				bestScore = score;
				PlayerPrefs.SetInt("BestCatch",bestScore);
			}
		}
	}

	IEnumerator RestartCatches(float waitTime)
	{
		if(waitTime > 0.0f){
			yield return new WaitForSeconds(waitTime);
		}
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Catch");
		for (int i=0; i< gos.Length; i++){
			// Sends setInGame to each object tagged "Catch"; each must have that method or Unity
			// logs an error.
			gos[i].SendMessage( "setInGame" );
		}
	}

	void OnGUI(){
		Ratio = 15;
		// GUI.skin.label is shared, so these changes restyle every label drawn after it.
		guiStyle = GUI.skin.label; //set your GUI style
		
		guiStyle.normal.background = null;
		guiStyle.active.background = null;
		guiStyle.onHover.background = null;
		guiStyle.hover.background = null;
		guiStyle.onFocused.background = null;
		guiStyle.focused.background = null;
		
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.normal.textColor = cor;
		
		// Font is 1/15 of the shorter side; example: 768 gives 51.
		fontSize = Mathf.Min(Screen.width,Screen.height)/Ratio;
		
		guiStyle.fontSize = (int)fontSize; //set your font size
		guiStyle.font = pontuacao;

		//aplica o estilo criado para as labels
		GUI.Label(target[0],"SCORE: " + score);
		GUI.Label(target[1],"BEST SCORE: " + bestScore);
	}
}
