/*
 * Registers the user by storing nombre and cedula in preferences and switching screens; on start,
 * a stored cedula that is not empty skips the form.
 */
using UnityEngine;
using UnityEngine.UI;
using Parse;

public class registro : MonoBehaviour {

	public InputField nombre;
	public InputField cedula;

	public GameObject pantallacerrar;
	public GameObject pantallaabrir;
	// Use this for initialization
	void Start () {

		if (PlayerPrefs.HasKey ("cedula")) {
			// An empty cedula, such as the one reset writes, counts as not registered and keeps
			// the form open.
			if (PlayerPrefs.GetString ("cedula")==string.Empty) {
				
			}
			else
			{
				pantallacerrar.SetActive (false);
				pantallaabrir.SetActive (true);
			}

		}
		else
		{
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void registrando() {
		// Nothing is saved unless both fields are filled.
		if (this.nombre.text == string.Empty) {
			Debug.Log ("el campo nombre no puede estar vacio");
		} else {
			if (cedula.text == string.Empty) {
				Debug.Log ("por favor ingrese un numero de cedula");
			} else {
				PlayerPrefs.SetString("user", this.nombre.text);
				PlayerPrefs.SetString("cedula", cedula.text);
				pantallacerrar.SetActive (false);
				pantallaabrir.SetActive (true);
			}
	
		}

	}
}
