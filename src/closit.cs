using Parse;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Same behaviour as closeapp.closingapp, quitting the application.
/// </summary>
public class closit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void cerrar(){

		Application.Quit ();
	}
}
