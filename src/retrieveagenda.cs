/*
 * Lists the agenda of the event whose name is stored in PlayerPrefs under "evento", reading rows
 * of the Parse class with that name. reset records the event name, removes the previous rows
 * tagged boton_agenda and calls recibiendo. The query continuation in recibiendo fills the arrays
 * and sets activado. Update then hides the overlay, and construyendo builds one agendatexto row
 * per entry with its text, time and object id. agendatexto uses that id to delete a row and then
 * calls reset here to rebuild the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Parse;
using UnityEngine.UI;

public class retrieveagenda : MonoBehaviour {

	public GameObject prefab;

	public string eventoctual;

	public Text titulo;
	public Transform padre;
	public GameObject[] titulos;

	public GameObject[] botones;

	public Text[] nombres;
	public Text[] puntuaciones;

	public string[] nombrescadena;
	public string[] scorecadena;

	public string[] minutos;

	public string[] ids;

	public GameObject loading;

	public string eventoquery;

	public int indice;

	public bool activado;


	public	void reset(){
		indice = 0;

		// eventoctual is read only here, so the query and the title shown by Update keep the event
		// that was current at the last reset.
		eventoctual = PlayerPrefs.GetString ("evento");



		GameObject[] objectswithtagP = GameObject.FindGameObjectsWithTag("boton_agenda");
		for (var i = 0; i < objectswithtagP.Length; i++)
		{
			Destroy(objectswithtagP[i]);
		}





		recibiendo();

	}
	// Use this for initialization
	void Start () {
	
	}

	public void consultando(){



	}
	
	// Update is called once per frame
	void Update () {
		eventoquery = PlayerPrefs.GetString ("evento");
		titulo.text = eventoctual;
		if (activado == true) {
			activado = false;
			loading.SetActive (false);
			construyendo ();
		}
	}

	public void construyendo(){
		for (int i = 0; i < indice; i++) {
			GameObject newPrefab = Instantiate (prefab);
			newPrefab.transform.parent = padre;
				// Minutes 0 to 9 are padded to two digits, e.g. "5" becomes "05"; other values are
				// kept as they are.
				if (int.Parse (minutos [i]) == 0) {
				minutos [i] = "00";
				}
				if (int.Parse (minutos [i]) == 1) {
				minutos [i] = "01";
				}
				if (int.Parse (minutos [i]) == 2) {
				minutos [i] = "02";
				}
				if (int.Parse (minutos [i]) == 3) {
				minutos [i] = "03";
				}
				if (int.Parse (minutos [i]) == 4) {
				minutos [i] = "04";
				}
				if (int.Parse (minutos [i]) == 5) {
				minutos [i] = "05";
				}
				if (int.Parse (minutos [i]) == 6) {
				minutos [i] = "06";
				}
				if (int.Parse (minutos [i]) == 7) {
				minutos [i] = "07";
				}
				if (int.Parse (minutos [i]) == 8) {
				minutos [i] = "08";
				}
				if (int.Parse (minutos [i]) == 9) {
				minutos [i] = "09";
				}

			// Shown in 12-hour form, e.g. 14 and 05 give "2:05 pm", 12 gives "12:05 pm" and 0 gives
			// "12:05 am".
			if (int.Parse (scorecadena [i]) >= 12) {
				int hora = (int.Parse (scorecadena [i]) + 11) % 12 + 1;
					newPrefab.GetComponent<agendatexto> ().strin2 = hora + ":" + minutos [i] + " pm";
					newPrefab.GetComponent<agendatexto> ().strin1 = nombrescadena [i];
					newPrefab.GetComponent<agendatexto> ().objectid = ids [i];
			} else {
					// Morning hours use the same formula, e.g. hour 9 and minutes "30" give "9:30
					// am".
					newPrefab.GetComponent<agendatexto> ().strin2 = (int.Parse (scorecadena [i]) + 11) % 12 + 1 + ":" + minutos [i] + " am";
					newPrefab.GetComponent<agendatexto> ().strin1 = nombrescadena [i];
					newPrefab.GetComponent<agendatexto> ().objectid = ids [i];
			}

		}
	}

	public void recibiendo(){

		loading.SetActive (true);


		indice = 0;


		Debug.Log ("buscando");
		// Sorted by hour and then minute, at most ten rows, so nombrescadena, scorecadena, minutos
		// and ids need at least ten entries; indice is set to 0 just above, so this method can run
		// without reset.
		var query = from desc in ParseObject.GetQuery (eventoctual).WhereExists("hora_agenda").OrderBy("hora_agenda").ThenBy("min_agenda").Limit (10)


		
			select desc;
		query.FindAsync().ContinueWith (t => {
			if (t.IsFaulted) {
				Debug.Log ("no se ha podido consultar");		
				activado = true;
			} else {



					IEnumerable<ParseObject> objetos  = t.Result;
					foreach (ParseObject k in objetos)
					{
						
					string hora =  k["hora_agenda"].ToString();
					// A row without minutes or action is shown at :00 with no text.
					string minuto =  k.ContainsKey("min_agenda") ? k["min_agenda"].ToString() : "0";
					string accion = k.ContainsKey("accion_agenda") ? k["accion_agenda"].ToString() : string.Empty;
					string idbloque = k.ObjectId;

					Debug.Log (accion);
					Debug.Log (hora);
				

					Debug.Log ("registrado");

					nombrescadena[indice] = accion;
					scorecadena[indice] = hora;
					minutos[indice] = minuto;
					ids [indice] = idbloque;

						indice++;

					}


				activado = true;
				}
		});


	}

	/// <summary>
	/// Shows only entry numero of titulos after hiding the first four.
	/// </summary>
	public void mostrar(int numero){
		for (int l = 0; l < 4; l++) {
			titulos [l].SetActive (false);
		}
		titulos [numero].SetActive (true);
	}
}
