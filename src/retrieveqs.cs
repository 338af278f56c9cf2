using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Parse;
using UnityEngine.UI;
using System.Threading.Tasks;

/// <summary>
/// Lists the questions sent to panelists, newest first, as buttons under padre.
/// </summary>
public class retrieveqs : MonoBehaviour {

	public GameObject prefab;
	public Transform padre;
	public GameObject[] titulos;

	public Text[] nombres;
	public Text[] puntuaciones;

	public string[] nombrescadena;
	public string[] scorecadena;

	public string[] urldescargas;

	public string[] idclase;

	public int indice;

	public bool activado;

	public string eventoquery;

	public GameObject loading;

	// Use this for initialization
	void Start () {
		// The loading overlay is switched on after the query starts; Update hides it again once
		// results arrive.
		recibiendo ();
		loading.SetActive (true);
	}

	public void reset(){
		indice = 0;


		// Removes the old buttons before querying again so entries are not duplicated.
		GameObject[] objectswithtagP = GameObject.FindGameObjectsWithTag("boton_evento");
		for (var i = 0; i < objectswithtagP.Length; i++)
		{
			Destroy(objectswithtagP[i]);
		}


		loading.SetActive (true);
		recibiendo ();
		loading.SetActive (true);

	}
	
	// Update is called once per frame
	void Update () {
		eventoquery = PlayerPrefs.GetString ("evento");

		// activado is set by the query's continuation, and the objects are built here on the main
		// thread because Unity objects can only be created there.
		if (activado == true) {
			loading.SetActive (false);
			activado = false;
			construyendo ();
		}

	}

	public void construyendo(){
		for (int i = 0; i < indice; i++) {
			GameObject newPrefab = Instantiate (prefab);
			newPrefab.transform.parent = padre;
			// The button's nombrepregunta gets the sender's name and texto gets the question text,
			// taken from the swapped arrays.
			newPrefab.GetComponent<botoneventos> ().nombrepregunta = scorecadena [i];
			newPrefab.GetComponent<botoneventos> ().texto = nombrescadena[i];

		}
	}

	public void recibiendo(){



		Debug.Log ("buscando");
		var query = from desc in ParseObject.GetQuery ("D683rYqkkD").WhereExists("pregunta_pregunta").OrderByDescending ("createdAt").Limit (nombrescadena.Length)


		
			select desc;
		// indice is not reset here, so the caller must set it to 0 first, as reset does. The
		// continuation runs on the main thread, where the loading overlay can be hidden.
		query.FindAsync().ContinueWith (t => {
			if (t.IsFaulted) {
				Debug.Log ("no se ha podido consultar");		
				loading.SetActive (false);
				activado = true;
			} else {


					IEnumerable<ParseObject> objetos  = t.Result;
					foreach (ParseObject k in objetos)
					{
						// Each field must exist on every row, because ToString on a missing value
						// throws and no row after it is stored.
						string nombre = k["nombre_pregunta"].ToString();
					string pregunta =  k["pregunta_pregunta"].ToString();
					string codigo =  k["codigo_pregunta"].ToString();
			

					// The arrays have a fixed size set in the inspector; the query asks for no more
					// rows than they hold, the newest.
					nombrescadena[indice] = pregunta;
					scorecadena[indice] = nombre;
					urldescargas[indice] = codigo;

						indice++;

					}


				// Also set after a failure, so the overlay is still hidden and an empty list is
				// built.
				activado = true;
				}
		}, TaskScheduler.FromCurrentSynchronizationContext());


	}

	public void mostrar(int numero){
		// titulos must hold at least 4 entries; exactly one panel stays visible.
		for (int l = 0; l < 4; l++) {
			titulos [l].SetActive (false);
		}
		titulos [numero].SetActive (true);
	}
}
