using UnityEngine;
using UnityEngine.UI;

public class botonpanel : MonoBehaviour {


	public Text nombretxt; 
	public Text scoretxt;

	public string nombre;
	public int score;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Copied every frame, so values set on the fields after Start still reach the labels.
		nombretxt.text = this.nombre;
		scoretxt.text = score.ToString ();
	
	}
}
