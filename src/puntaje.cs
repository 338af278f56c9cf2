/*
 * Each frame copies the stored coin counts into their texts: tipos[i] plus "viforcoins" gives the
 * key for textosscore[i], so tipos needs at least as many entries as textosscore.
 */
using UnityEngine;
using UnityEngine.UI;

public class puntaje : MonoBehaviour {

	public Text[] textosscore;
	public string[] tipos;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < textosscore.Length; i++) {
			textosscore [i].text = PlayerPrefs.GetInt (tipos [i]+"viforcoins").ToString ();
		}
	}

	public void sincironizar() {
		for (int i = 0; i < 4; i++) {
			GameObject.FindGameObjectWithTag ("Player").GetComponent<Back4appConnectionSample> ().consultaregistro2 ();
		}
	}
}
