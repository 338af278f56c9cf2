/*
 * Lists the speakers of the event named in PlayerPrefs under "evento", from rows of that event's
 * Parse class that have a "nombre_expositor" column. reset stores the event name, removes old rows
 * tagged boton_expositor and calls recibiendo. Its continuation fills the arrays with name, title,
 * content, photo URL and object id, then sets activado. Update then runs construyendo to build one
 * botoexpositor row per speaker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Parse;
using UnityEngine.UI;

public class retrieveexpositor : MonoBehaviour {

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

	public Texture[] texturas;

	public Sprite doctor;

	public string[] urlparsefile;

	public string eventoquery;

	public int indice;

	public bool activado;


	public	void reset(){
		indice = 0;

		// The event name is read only on reset, so titulo and the query use it until the next
		// reset.
		eventoctual = PlayerPrefs.GetString ("evento");



		GameObject[] objectswithtagP = GameObject.FindGameObjectsWithTag("boton_expositor");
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
			// Here minutos holds each speaker's title and scorecadena the content, as recibiendo
			// fills them; llamada is called only after all five fields are set.
			newPrefab.GetComponent<botoexpositor> ().nombre = nombrescadena [i];
			newPrefab.GetComponent<botoexpositor> ().titulo = minutos [i];
			newPrefab.GetComponent<botoexpositor> ().contenido = scorecadena [i];
			newPrefab.GetComponent<botoexpositor> ().urlimagen = urlparsefile [i];
			newPrefab.GetComponent<botoexpositor> ().objectid = ids [i];
			newPrefab.GetComponent<botoexpositor> ().llamada();

		}
	}

	public void recibiendo(){

		loading.SetActive (true);


		indice = 0;


		Debug.Log ("buscando");
		// No order is set, so the backend's default order applies; at most as many rows as the
		// arrays hold.
		var query = from desc in ParseObject.GetQuery (eventoctual).WhereExists("nombre_expositor").Limit (nombrescadena.Length)


			select desc;
		query.FindAsync().ContinueWith (t => {
			if (t.IsFaulted) {
				Debug.Log ("no se ha podido consultar");		
				activado = true;
			} else {

				Debug.Log ("si se ha podido consultar");

				IEnumerable<ParseObject> objetos  = t.Result;
				foreach (ParseObject k in objetos)
				{

					// Unlike the image, the title and content columns are read without a
					// ContainsKey check, so rows are expected to have both.
					string nombreexpositor =  k["nombre_expositor"].ToString();
					string tituloexpositor =  k["titulo_expositor"].ToString();
					string contenidoexpositor = k["contenido_expositor"].ToString();
					// A speaker without an "imagencurriculo" file is listed with an empty photo URL.
					ParseFile imagenp = k.ContainsKey("imagencurriculo") ? k.Get<ParseFile>("imagencurriculo") : null;

					string idexpositor = k.ObjectId;

					Debug.Log (contenidoexpositor);
					Debug.Log (nombreexpositor);


					Debug.Log ("registrado");

					// AbsoluteUri gives the full file URL as text for botoexpositor's urlimagen.
					urlparsefile [indice] = imagenp != null ? imagenp.Url.AbsoluteUri : string.Empty;
					nombrescadena[indice] = nombreexpositor;
					scorecadena[indice] = contenidoexpositor;
					minutos[indice] = tituloexpositor;
					ids [indice] = idexpositor;

					indice++;

				}


				activado = true;
			}
		});


	}

	/// <summary>
	/// Hides the first four entries of titulos and shows entry numero; titulos needs at least four
	/// entries.
	/// </summary>
	public void mostrar(int numero){
		for (int l = 0; l < 4; l++) {
			titulos [l].SetActive (false);
		}
		titulos [numero].SetActive (true);
	}
}
