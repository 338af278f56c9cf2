using UnityEngine;

/// <summary>
/// Swaps screens: hides one object, then shows the other.
/// </summary>
public class OPEN : MonoBehaviour {
	public GameObject cerrarCanvas;
	public GameObject AbrirCanvas;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void abrir()
	{
		cerrarCanvas.SetActive (false);
		AbrirCanvas.SetActive (true);
	}
}
