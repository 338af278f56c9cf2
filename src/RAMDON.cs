using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Linq;
using Parse;
using System.Threading.Tasks;
using System;

/// <summary>
/// Shows a random item from the "prendas" class for a category and type: first the count, then the
/// list, then the image bytes of the chosen object.
/// </summary>
public class RAMDON : MonoBehaviour {
	public Text texto;
	public int count;
	public string categoria;
	public string id;
	public string tipo;
	public System.Collections.IList armor;
	public float numero;
	public int number;
	float posicion;
	int indice;
	public GameObject cubo;
	public byte[] dato;
	// Use this for initialization
	void Start () {
		// Random.Range with ints excludes the upper bound, so number is 1 to 9.
		number = UnityEngine.Random.Range (1,10);
		print (number);
		ParseClient.Initialize(new ParseClient.Configuration {
			ApplicationId = "YOUR_APPLICATION_ID",          // Required
			WindowsKey = "YOUR_CLIENT_KEY", // Required
			Server = "https://parseapi.back4app.com"                  // Optional
		});
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public IEnumerator ramdomize() {
		number = UnityEngine.Random.Range (1,10);
		ParseQuery<ParseObject> query =ParseObject.GetQuery("prendas").WhereEqualTo("categoria",categoria).WhereEqualTo("tipo",tipo);
		// If the count query fails, count is 0, so nothing is looked up.
		Task querytask = query.CountAsync().ContinueWith(t =>
			{

					count = t.IsFaulted ? 0 : t.Result;
				print (count);
				
			});
		while (querytask.IsCompleted == false) {
			yield return null;
		}
		// Scales the count by number/10 to get an index below count. Example: count 7, number 9
		// gives 63/10 = 6.3, so index 6. With a count of 0 there is no item, and nothing is looked up.
		numero = count * number;
		posicion = numero/10f;
		indice = (int)posicion;
		print (indice);
		if (count > 0) {
			StartCoroutine(view());
		}
	}

	public void calling() {
		StartCoroutine (ramdomize());
	}

	public IEnumerator view() {
		ParseQuery<ParseObject> query =ParseObject.GetQuery("prendas").WhereEqualTo("categoria",categoria).WhereEqualTo("tipo",tipo);
		Task check = query.FindAsync().ContinueWith(t =>
			{
				System.Collections.Generic.List<ParseObject> prendas = t.Result.ToList();

				// Runs off the main thread, and the coroutine waits for it before reading the
				// image bytes.
				id = prendas[indice].ObjectId;

			});
		while (check.IsCompleted == false) {
			yield return null;
		}
		StartCoroutine(texturizando());
	}

	public IEnumerator texturizando() {
		ParseQuery<ParseObject> query = ParseObject.GetQuery("prendas");

		Task consulta= query.GetAsync(id).ContinueWith(t=> {

			dato = t.Result.Get<byte[]>("prendaimagenbyte");
				
	});

		while (consulta.IsCompleted == false) {
			yield return null;
		}
		// A failed fetch leaves the cube's texture as it is.
		if (consulta.IsFaulted) {
			yield break;
		}


		// The 2x2 size is a placeholder; LoadImage replaces it with the real image size.
		Texture2D tex = new Texture2D (2,2);
		tex.LoadImage (dato);
		cubo.GetComponent<Renderer> ().material.mainTexture = tex;
	}

}
