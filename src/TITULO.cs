using UnityEngine;
using UnityEngine.UI;

public class TITULO : MonoBehaviour {

	public string TEXTO1;
	public string TEXTO2;

	public Text labelt;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Rebuilt every frame, so a changed "grupo" preference shows without reloading the scene.
		labelt.text = TEXTO1 + PlayerPrefs.GetString ("grupo") + TEXTO2;
	
	}
}
