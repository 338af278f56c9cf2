using System.Collections;
using System.Collections.Generic;
using Parse;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Form for creating an event with a name, a date picked with plus and minus buttons, and a
/// download link.
/// </summary>
public class eventoupload : MonoBehaviour {

	public int count;
	public Text texto;

	public InputField nombreEvento;
	public InputField diaInput;
	public InputField mesInput;
	public InputField anoInput;
	public InputField linkdescarga;

	public byte[] datos;
	public int[] lista;

	/// <summary>
	/// The date starts at 1/1/2018, and minusyear never goes below 2018.
	/// </summary>
	public int dia = 1;
	public int mes = 1;
	public int ano = 2018;

	public Text diatexto;
	public Text mestexto;
	public Text anotexto;

	public GameObject canvascontrolador;

	public GameObject recibiendo;

	public GameObject loadingupdate;

	public bool presionado;

	public string eventoquery;

	public float x;
	public float resultado = 1.1f;

	// Use this for initialization
	void Start () {
	}

	public void reset(){
		
		dia = 1;
		mes = 1;
		ano = 2018;

		nombreEvento.text = string.Empty;


		loadingupdate.SetActive (false);

		presionado = false;

		texto.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Text fields are refreshed every frame from the counters, so buttons only need to change
		// dia, mes and ano.
		eventoquery = PlayerPrefs.GetString ("evento");

		diatexto.text = dia.ToString ();
		mestexto.text = mes.ToString ();
		anotexto.text = ano.ToString ();
	}

	public void plusday(){
		// lista is read by month, index mes-1, so it must hold 12 entries giving the last day of
		// each month.
		int p = mes-1;
		// Past the month's last day the counter wraps to 1; with lista[1] = 28, going up from day
		// 28 in February gives 1.
		if (dia == lista[p]) {
			dia = 1;
			
		} else {
			dia++;
		}
	}

	public void minusday(){
		int p = mes-1;
		if (dia == 1) {
			// Going below day 1 wraps to the last day of the current month.
			dia = lista[p];

		} else {
			dia--;
		}
	}

	/// <summary>
	/// Changing the month keeps dia, brought down to the new month's last day where it is past it.
	/// </summary>
	public void plusmes(){
		if (mes == 12) {
			mes = 1;
		} else {
			mes++;
		}
		if (dia > lista[mes-1]) {
			dia = lista[mes-1];
		}
	}

	public void minusmes(){
		if (mes == 1) {
			mes = 12;
		} else {
			mes--;
		}
		if (dia > lista[mes-1]) {
			dia = lista[mes-1];
		}
	}

	public void plusyear(){

		ano++;
	}

	public void minusyear(){
		if (ano > 2018) {
			ano--;
		}
	}

	public void callupload(){
		// The name is checked before the link, so only the first missing field is reported.
		if (nombreEvento.text != string.Empty) {
			if (linkdescarga.text != string.Empty) {

				if (presionado == false) {
					presionado = true;

					loadingupdate.SetActive (true);
					StartCoroutine (uploadingobject ());
				}
			}else {
				texto.text = "el campo link de descargano puede estar vacio";
			}

		}else{
			Debug.Log ("el titulo del bloque no puede estar vacio.");
			texto.text = "el campo nombre del evento no puedes estar vacio.";
		}
	}

	IEnumerator uploadingobject(){

		// Built as month/day/year, e.g. mes=3, dia=7, ano=2019 gives "3/7/2019 00:00:00";
		// DateTime.Parse reads it month first, with the invariant culture, whatever the device's.
		string fecha = mes.ToString () + "/" + dia.ToString () + "/" + ano.ToString() + " 00:00:00";



		texto.text = "guardando por favor espere..";

		var evento = new ParseObject ("eventos");


		evento ["fecha_evento"] = System.DateTime.Parse(fecha, System.Globalization.CultureInfo.InvariantCulture) ;
			evento ["nombre_evento"] = nombreEvento.text;
			evento ["link_descarga"] = linkdescarga.text;

		var saveTask = evento.SaveAsync ();

		Debug.Log ("ejecutado");

		while (!saveTask.IsCompleted) {


			yield return null;
		}

		if (saveTask.IsFaulted || saveTask.IsCanceled) {
			foreach (var e in saveTask.Exception.InnerExceptions) {
				ParseException error = (ParseException)e;

				texto.text = "parselogin: error message " + error.Message;
				// Overwrites the message line, leaving only the error code on screen.
				texto.text = "parselogin : error code: " + error.Code ;
				presionado = false;
			}
		}
		else {

			texto.text = "nuevo evento guardado";
			presionado = false;
			// After a successful save the app goes to screen 0 and the event list is rebuilt so the
			// new event appears.
			canvascontrolador.GetComponent<canvascontroller> ().changuescreen (0);
			recibiendo.GetComponent<retrieveeventos>().reset();
			reset();


		}
	}


}
