using UnityEngine;

/// <summary>
/// Holds stream and button assets set in the Inspector. No behaviour of its own.
/// </summary>
public class radio : MonoBehaviour {

	public string streamurl;
	public Sprite fondo;
	public Sprite BotonPlay;
	public Sprite BotonPause;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
