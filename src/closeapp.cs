using Parse;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Quits the application; the call has no effect in the editor.
/// </summary>
public class closeapp : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void closingapp(){

		Application.Quit ();
	}

}
