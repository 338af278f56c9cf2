/*
 * Sends a question typed by the user to the Parse backend. callupload checks the input, locks out
 * repeat presses and starts the uploadingobject coroutine. The coroutine builds a row from the
 * user name, code and email kept in PlayerPrefs plus the question text. It then polls the save
 * task once per frame and reports the outcome in texto. A successful save also runs reset, which
 * hides the loading overlay and clears the input.
 */
using System.Collections;
using System.Collections.Generic;
using Parse;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class canvaspregunta : MonoBehaviour {

	public int count;
	public Text texto;

	public InputField preguntainput;

	public byte[] datos;
	public int[] lista;

	public GameObject canvascontrolador;

	public GameObject recibiendo;

	public GameObject loadingupdate;

	/// <summary>
	/// presionado stays true from the first accepted press until the save finishes either way, so
	/// taps during a pending save start no second upload.
	/// </summary>
	public bool presionado;

	public string eventoquery;

	// Use this for initialization
	void Start () {
		
	}

	public void reset(){
		
	    loadingupdate.SetActive (false);

		presionado = false;

		preguntainput.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void callupload(){
		if (preguntainput.text != string.Empty) {

			if (presionado == false) {
				presionado = true;
					
				loadingupdate.SetActive (true);
				StartCoroutine (uploadingobject ());
			}


		}else{
			Debug.Log ("el titulo del bloque no puede estar vacio.");
			texto.text = "El campo PREGUNTA no puede estar vacio.";
		}
	}

	IEnumerator uploadingobject(){


		string nombre = PlayerPrefs.GetString ("user");
		string codigo = PlayerPrefs.GetString ("code");
		string email = PlayerPrefs.GetString ("email");


		texto.text = "Guardando por favor espere..";

		var pregunta = new ParseObject ("D683rYqkkD");


			pregunta ["nombre_pregunta"] = nombre;
			pregunta ["codigo_pregunta"] = codigo;
			pregunta ["email_pregunta"] = email;
			pregunta ["pregunta_pregunta"] = preguntainput.text;


		var saveTask = pregunta.SaveAsync ();

		Debug.Log ("ejecutado");

			// yield return null waits one frame per check, so the UI keeps running while the save
			// is in flight.
			while (!saveTask.IsCompleted) {


				yield return null;
			}

			if (saveTask.IsFaulted || saveTask.IsCanceled) {
				foreach (var e in saveTask.Exception.InnerExceptions) {
					ParseException error = (ParseException)e;

				texto.text = "parselogin: error message " + error.Message;
				texto.text = "parselogin : error code: " + error.Code ;
					presionado = false;
			}
			}
				else {

				texto.text = "Pregunta enviada al panelista";
					presionado = false;
					
					reset();

				
				}
			}
		

	}
