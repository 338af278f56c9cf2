/*
 * Each frame copies the five per-group average scores that retrieve computes in construyendo onto
 * their labels, so the labels follow every reload of the score list.
 */
using Parse;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class grupal : MonoBehaviour {

	public Text cardiotxt;
	public Text neurotxt;
	public Text doatxt;
	public Text oletxt;
	public Text urogyn;

	public GameObject recibidor;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		cardiotxt.text = recibidor.GetComponent<retrieve> ().promediocardio.ToString();
		neurotxt.text = recibidor.GetComponent<retrieve> ().promediocneuro.ToString();
		doatxt.text = recibidor.GetComponent<retrieve> ().promediodoa.ToString();
		oletxt.text = recibidor.GetComponent<retrieve> ().promedioole.ToString();
		urogyn.text = recibidor.GetComponent<retrieve> ().promediourogyn.ToString();

	}
}
