using UnityEngine;

/// <summary>
/// Quits the app from a UI button. This does nothing in the Editor.
/// </summary>
public class resolucion : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void quitar() {
		Application.Quit ();
	}
}
