/*
 * Loads a ranking of player scores for one trivia column from the Parse class "gamescore" and
 * shows it as prefab rows with overall and per-group averages. reset or llamada clears the old
 * rows and starts a query. The query's continuation only fills the string arrays and sets
 * activado, and Update then builds the rows through construyendo. rpt is set when a load starts
 * and cleared in Update once results are in, so further reset or llamada calls are ignored while a
 * query is pending. personal chooses between the query over all players and the one limited to
 * grupo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Parse;
using UnityEngine.UI;

public class retrieve : MonoBehaviour {

	public string trivia;
	public string grupo;
	public bool personal;
	public GameObject prefab;
	public Transform padre;
	public GameObject[] titulos;

	public Text[] nombres;
	public Text[] puntuaciones;

	public string[] nombrescadena;
	public string[] scorecadena;

	public string[] urldescargas;

	public string[] grupocadena;

	/// <summary>
	/// Count of rows filled by the last query; construyendo reads exactly this many entries from
	/// the arrays.
	/// </summary>
	public int indice;

	public bool activado;

	public string eventoquery;
	public GameObject loading;

	public float promedio;

	/// <summary>
	/// Sums and counts of the rows just loaded; construyendo clears them first.
	/// </summary>
	public int sumatoriatotal;
	public int sumatoriacardio;
	public int sumatoriadoa;
	public int sumatorianeuro;
	public int sumatoriaole;
	public int sumatoriaurogyn;
	public int sumatoriaadministrador;

	public int indicecardio;
	public int indicedoa;
	public int indiceneuro;
	public int indiceole;
	public int indiceurogyn;
	public int indiceadministrador;

	public int promediocardio;
	public int promediodoa;
	public int promediocneuro;
	public int promedioole;
	public int promediourogyn;
	public int promedioadministrador;

	public bool rpt;


	// Use this for initialization
	void Start () {
		
	}
	public void reset(){

		if (rpt == false) {
			rpt = true;
			indice = 0;


			GameObject[] objectswithtagP = GameObject.FindGameObjectsWithTag("boton_evento");
			for (var i = 0; i < objectswithtagP.Length; i++)
			{
				Destroy(objectswithtagP[i]);
			}

			loading.SetActive (true);
			// With personal false the ranking is limited to players whose grupo equals this
			// component's grupo field; otherwise all players are ranked.
			if (personal == false) {
				recibiendogrupal (trivia);
			} else {
				recibiendo (trivia);
			}

		}
	}

	public void llamada(string tipo){

		if (rpt == false) {
			rpt = true;
			// The old rows go first, as in reset, so a reload does not list them twice.
			GameObject[] objectswithtagP = GameObject.FindGameObjectsWithTag("boton_evento");
			for (var i = 0; i < objectswithtagP.Length; i++)
			{
				Destroy(objectswithtagP[i]);
			}
	

			// Clears the first ten labels and name and score strings, so nombres, puntuaciones,
			// nombrescadena and scorecadena must each hold at least ten entries.
			for (int l = 0; l < 10; l++) {
				nombres[l].text = string.Empty;
				puntuaciones[l].text = string.Empty;

				nombrescadena[l] = string.Empty;
				scorecadena[l] = string.Empty;
			}

			indice = 0;
			// Unlike reset, this always runs the all-players query with the given column and does
			// not show the loading overlay.
			recibiendo (tipo);
		} else {

		}

	}
	
	// Update is called once per frame
	void Update () {
		eventoquery = PlayerPrefs.GetString ("evento");

		if (activado == true) {
			loading.SetActive (false);
			activado = false;
			// Clearing rpt here allows reset or llamada again only after construyendo has run.
			rpt = false;
			construyendo ();
		}

	}

	public void construyendo(){
		// The running sums, counts and averages are cleared first, so calling construyendo again
		// over the same arrays gives the same averages rather than adding to the old ones.
		sumatoriatotal = sumatoriacardio = sumatoriadoa = sumatorianeuro = sumatoriaole = sumatoriaurogyn = sumatoriaadministrador = 0;
		indicecardio = indicedoa = indiceneuro = indiceole = indiceurogyn = indiceadministrador = 0;
		promedio = promediocardio = promediodoa = promediocneuro = promedioole = promediourogyn = promedioadministrador = 0;
		for (int i = 0; i < indice; i++) {
			GameObject newPrefab = Instantiate (prefab);
			newPrefab.transform.parent = padre;
			// Each score string is parsed with int.Parse, so a stored score that is not a whole
			// number throws here.
			newPrefab.GetComponent<botonpanel> ().score = int.Parse (scorecadena [i]);
			newPrefab.GetComponent<botonpanel> ().nombre = nombrescadena [i];

			sumatoriatotal = sumatoriatotal + int.Parse (scorecadena [i]);

			// Group names are matched exactly; a row whose group is empty or any other text counts
			// only toward sumatoriatotal and promedio.
			if (grupocadena [i] == "CARDIO-GASTRO") {
				sumatoriacardio = sumatoriacardio + int.Parse (scorecadena [i]);
				indicecardio = indicecardio + 1;
			} else if (grupocadena [i] == "DOA") {
				sumatoriadoa = sumatoriadoa + int.Parse (scorecadena [i]);
				indicedoa = indicedoa + 1;
			} else if (grupocadena [i] == "NEURO") {
				sumatorianeuro = sumatorianeuro + int.Parse (scorecadena [i]);
				indiceneuro = indiceneuro + 1;
			} else if (grupocadena [i] == "OLE") {
				sumatoriaole = sumatoriaole + int.Parse (scorecadena [i]);
				indiceole = indiceole + 1;
			} else if (grupocadena [i] == "UROGYN") {
				sumatoriaurogyn = sumatoriaurogyn + int.Parse (scorecadena [i]);
				indiceurogyn = indiceurogyn + 1;
			} else if (grupocadena [i] == "ADMINISTRADOR") {
				sumatoriaadministrador = sumatoriaadministrador + int.Parse (scorecadena [i]);
				indiceadministrador = indiceadministrador + 1;
			}

		}


		if (indicecardio > 0) {
			// Integer division, e.g. 17 over 2 players gives 8; a group with no players shows 0.
			promediocardio = sumatoriacardio / indicecardio;
		}

		if (indiceneuro > 0) {
			promediocneuro = sumatorianeuro / indiceneuro;
		}
		if (indicedoa > 0) {
			promediodoa = sumatoriadoa / indicedoa;
		}
		if (indiceole > 0) {
			promedioole = sumatoriaole / indiceole;
		}
		if (indiceurogyn > 0) {
			promediourogyn = sumatoriaurogyn / indiceurogyn;
		}
		if (indiceadministrador > 0) {
			promedioadministrador = sumatoriaadministrador / indiceadministrador;
		}


		if (indice > 0) {
			// Integer division happens before the value is stored in the float, e.g. scores 9, 8
			// and 8 give 25 / 3 = 8, so promedio holds 8 rather than 8.33.
			promedio = sumatoriatotal / indice;
		}
	}

	public void recibiendo(string nombretrivia){



		Debug.Log ("buscando");
		// Sorted highest score first, as many as the arrays hold; rows without the trivia column are
		// skipped.
		var query = from desc in ParseObject.GetQuery ("gamescore").WhereExists(nombretrivia).OrderByDescending (nombretrivia).Limit (nombrescadena.Length)


		
			select desc;
		// The continuation writes into the arrays at indice, which reset and llamada set to 0
		// beforehand; the Limit keeps the row count within nombrescadena's length, and scorecadena
		// and grupocadena need at least that many entries too.
		query.FindAsync().ContinueWith (t => {
			if (t.IsFaulted) {
				Debug.Log ("no se ha podido consultar");		
				activado = true;
			} else {
				Debug.Log ("si se `pudo consultar");

					IEnumerable<ParseObject> objetos  = t.Result;
					foreach (ParseObject k in objetos)
					{
					string nombrejugador =  k["playerName"].ToString();
					string puntos = k[nombretrivia].ToString();
					// A row without grupo counts only toward the total.
					string grupojugador =  k.ContainsKey("grupo") ? k["grupo"].ToString() : string.Empty;
				

					Debug.Log (nombrejugador);
					Debug.Log (puntos);
				

					Debug.Log ("guardando en array");

					nombrescadena[indice] = nombrejugador;
					scorecadena[indice] = puntos;
					grupocadena [indice] = grupojugador;


						indice++;

					}


				activado = true;
				}
		});


	}
	/// <summary>
	/// Same as recibiendo, but the query is also filtered on grupo equal to this component's grupo
	/// field.
	/// </summary>
	public void recibiendogrupal(string nombretrivia){



		Debug.Log ("buscando");
		var query = from desc in ParseObject.GetQuery ("gamescore").WhereExists(nombretrivia).WhereEqualTo("grupo", grupo).OrderByDescending (nombretrivia).Limit (nombrescadena.Length)


		
			select desc;
		query.FindAsync().ContinueWith (t => {
			if (t.IsFaulted) {
				Debug.Log ("no se ha podido consultar");		
				activado = true;
			} else {
				Debug.Log ("si se `pudo consultar");

				IEnumerable<ParseObject> objetos  = t.Result;
				foreach (ParseObject k in objetos)
				{
					string nombrejugador =  k["playerName"].ToString();
					string puntos = k[nombretrivia].ToString();
					string grupojugador =  k["grupo"].ToString();


					Debug.Log (nombrejugador);
					Debug.Log (puntos);


					Debug.Log ("guardando en array");

					nombrescadena[indice] = nombrejugador;
					scorecadena[indice] = puntos;
					grupocadena [indice] = grupojugador;


					indice++;

				}


				activado = true;
			}
		});


	}

	/// <summary>
	/// Hides the first four entries of titulos and shows the one at numero, so titulos needs at
	/// least four entries and numero must be a valid index.
	/// </summary>
	public void mostrar(int numero){
		for (int l = 0; l < 4; l++) {
			titulos [l].SetActive (false);
		}
		titulos [numero].SetActive (true);
	}
}
