using Parse;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Mirrors the public strings into their Text fields every frame, so setting the strings is enough
/// to update the display.
/// </summary>
public class comentarios : MonoBehaviour {

	public Text textonombre;

	public Text textomail;

	public Text textocontenido;

	public string nombre;
	public string mail;
	public string contenido;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		textonombre.text = this.nombre;
	

		textomail.text = mail;


		textocontenido.text = contenido;

	}
}
