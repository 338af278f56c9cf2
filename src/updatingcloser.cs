using UnityEngine;

public class updatingcloser : MonoBehaviour {

	public string kind;
	public GameObject estapantalla;
	// Use this for initialization
	void Start () {
		
		// Clearing the flag at startup keeps the screen hidden until something sets kind to 1.
		PlayerPrefs.SetInt (kind, 0);
	}
	
	// Update is called once per frame
	void Update () {
	
		// Visibility follows the flag every frame, so setting kind to 0 hides the screen on the
		// next frame.
		if (PlayerPrefs.GetInt (kind) == 1) 
		{
			estapantalla.SetActive(true);
		} else
		{
			
			estapantalla.SetActive(false);
		}
	}

	public void cerrando()
	{
		PlayerPrefs.SetInt (kind,0);
	}
}
