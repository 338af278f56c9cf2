using Parse;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// One agenda row: displays its two strings and can delete its own record, then reload the agenda.
/// </summary>
public class agendatexto : MonoBehaviour {

	public Text texto1;
	public Text texto2;
	public string strin1;
	public string strin2;
	public string objectid;

	public GameObject recibiendo;

	public bool borrado;

	public GameObject loading;

	// Use this for initialization
	void Start () {		

	}
	
	// Update is called once per frame
	void Update () {

		transform.localScale = new Vector3 (1, 1, 1);
	
		// Texts are set every frame, so retrieveagenda can assign strin1 and strin2 right after
		// Instantiate.
		texto1.text = strin1;

		texto2.text = strin2;



		// The reload happens here because borrado is set on the Parse callback thread.
		if (borrado == true) {
			borrado = false;
			loading.SetActive (false);
			recibiendo.GetComponent<retrieveagenda>().reset();
		}

	}

	public void borrando(){
		loading.SetActive (true);
		Debug.Log ("eliminando");

	

			// The row lives in the current event's class, where agendaupload saved it.
			ParseQuery<ParseObject> query = ParseObject.GetQuery (PlayerPrefs.GetString ("evento"));
			query.GetAsync (objectid).ContinueWith (t => {
			if(t.IsFaulted){
				Debug.Log ("no se ha podido borrar el objeto");
				borrado = true;
			}else{

					// Waits for the delete to finish before reading its status.
					var deleteTask = t.Result.DeleteAsync ();
					while (!deleteTask.IsCompleted) {
					}

					if (deleteTask.IsFaulted || deleteTask.IsCanceled) {
						foreach (var e in deleteTask.Exception.InnerExceptions) {
							Debug.Log ("no se ha podido borrar el objeto"); 
							borrado = true;

						}
					}else{
						Debug.Log ("objeto borrado");
						borrado = true;
					}

				}
			});
	}
}
