/*
 * Compares the typed text with tipotrivia. A match hides pantallacerrar and estapantalla and shows
 * pantallaabrir; a mismatch shows pantallaIncorrecta and clears the field for another try.
 */
using UnityEngine;
using UnityEngine.UI;

public class unlocking : MonoBehaviour {

	public GameObject pantallaabrir;
	public GameObject pantallacerrar;
	public GameObject estapantalla;
	public GameObject pantallaIncorrecta;

	public string tipotrivia;
	public InputField contraseña;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void unlock()
	{
		
		if (contraseña.text == tipotrivia) 
		{
			pantallacerrar.SetActive(false);
			estapantalla.SetActive(false);
			pantallaabrir.SetActive(true);
		} else
		{
			pantallaIncorrecta.SetActive(true);
			contraseña.text = string.Empty;
		}
	}
}
