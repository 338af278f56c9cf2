using Parse;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shows only the ADMINISTRADOR group average from retrieve.
/// </summary>
public class grupal2 : MonoBehaviour {

	public GameObject recibidor;

	public Text administradortxt;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		administradortxt.text = recibidor.GetComponent<retrieve> ().promedioadministrador.ToString();
	}
}
