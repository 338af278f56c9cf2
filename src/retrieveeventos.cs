using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Parse;
using UnityEngine.UI;

/// <summary>
/// Lists the events saved by eventoupload as botoneventos buttons under padre.
/// </summary>
public class retrieveeventos : MonoBehaviour {

	public GameObject prefab;
	public Transform padre;

	public string[] nombrescadena;
	public string[] urldescargas;

	public int indice;

	public bool activado;

	public GameObject loading;

	// Use this for initialization
	void Start () {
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

	}
	
	// Update is called once per frame
	void Update () {

		// activado is set from the Parse callback thread; the buttons are built here on the main thread.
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
			newPrefab.GetComponent<botoneventos> ().texto = nombrescadena [i];
			newPrefab.GetComponent<botoneventos> ().linkurl = urldescargas [i];

		}
	}

	public void recibiendo(){



		Debug.Log ("buscando");
		// The earliest events, as many as the arrays hold.
		var query = from desc in ParseObject.GetQuery ("eventos").WhereExists("nombre_evento").OrderBy ("fecha_evento").Limit (nombrescadena.Length)


		
			select desc;
		query.FindAsync().ContinueWith (t => {
			if (t.IsFaulted) {
				Debug.Log ("no se ha podido consultar");		
			} else {

					IEnumerable<ParseObject> objetos  = t.Result;
					foreach (ParseObject k in objetos)
					{
					nombrescadena[indice] = k["nombre_evento"].ToString();
					urldescargas[indice] = k["link_descarga"].ToString();

						indice++;

					}

				}
			activado = true;
		});


	}
}
