using Parse;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Opens the configured link in the system browser or handler.
/// </summary>
public class documentacion : MonoBehaviour {

	public string link;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void abrir(){
		Application.OpenURL (link);
	}
}
