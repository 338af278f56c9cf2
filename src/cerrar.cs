using Parse;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Hides the GameObject this is attached to, for use from a close button.
/// </summary>
public class cerrar : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void cerrando(){
		transform.gameObject.SetActive (false);
	}

}
