using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies the stored user name into the label every frame, so a later registration shows up at
/// once.
/// </summary>
public class nombre : MonoBehaviour {
	public Text nombretexto;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		nombretexto.text=PlayerPrefs.GetString("user");
	}
}
