/*
 * Registers a player and pushes their locally stored trivia scores to a Parse backend, keeping all
 * state in PlayerPrefs keys. Start initializes the Parse client from the inspector fields, so
 * every other method needs it to have run first. registrarse validates the form, stores user,
 * email and group, then creates one "gamescore" record. Each sincronizar method creates a further
 * record holding a single trivia score. actualizar instead finds the records matching the stored
 * email and hands one of them to Update, which starts updatingtrivias to overwrite its score
 * fields. Outcomes are shown through texto and texto2 and kept as PlayerPrefs flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Parse;
using System.Threading.Tasks;

public class signin : MonoBehaviour {

	public string AplicacionId;
	public string NetKey;
	public string serverstring;
	public GameObject cerrar;
	public GameObject abrir;
	public string nombredetrivia;
	/// <summary>
	/// Counts the records found by recibiendo. Any value above zero tells Update to start one
	/// update, and it is reset to zero when that update finishes.
	/// </summary>
	public int indice;
	/// <summary>
	/// Set while a registration upload is pending and cleared in both outcomes of
	/// uploadingregistro, so a second click cannot start another upload.
	/// </summary>
	public bool rgt;

	public InputField nombre;
	public InputField emailinput;
	public InputField confirmemailinput;
	public Dropdown grupodrop;
	
	public string gender;

	public Text texto;
	public Text texto2;

	public int level;

	/// <summary>
	/// Record found by recibiendo that updatingtrivias will overwrite. Each match replaces it, so
	/// only the last matching record is kept.
	/// </summary>
	public ParseObject objetoactualizable;
	/// <summary>
	/// Together with indice, forms the hand-off between the query callback and the frame loop, and
	/// keeps Update from starting a second updatingtrivias while one runs.
	/// </summary>
	public bool subiendo;

	// Use this for initialization
	void Start () {
		// Must run before any ParseObject is created or queried. NetKey is passed as the Windows
		// key.
		ParseClient.Initialize (new ParseClient.Configuration {
			
			ApplicationId = AplicacionId,
			WindowsKey = NetKey,
			Server = serverstring
		});
		
	
	}
	
	// Update is called once per frame
	void Update () {
		// Polled every frame because the query callback only increments indice, and the coroutine
		// is started here. If the query matched nothing, indice stays 0 and no update runs.
		if (indice > 0 && !subiendo) {
			subiendo = true;
			StartCoroutine(updatingtrivias(objetoactualizable,nombredetrivia));
			
		}
	}
	
	public void signing()
	{
	}
	
	public void sincronizartodo()
	{
		
		// A successful upload sets each "triviaNsave" flag to 1 and keys never set read as 0, so a
		// sum of 4 means all four are flagged.
		int suma = PlayerPrefs.GetInt("trivia1save") + PlayerPrefs.GetInt("trivia2save") + PlayerPrefs.GetInt("trivia3save") + PlayerPrefs.GetInt("trivia4save");
		
		if (suma == 4) 
		{
			
			texto.text = "todos los puntajes estan sincronizados";
			
		} else
		{
			
		}
		
		// Each trivia is retried only while its save flag is still 0. The 0 passed in is not
		// written; the uploaded value comes from PlayerPrefs.
		if (PlayerPrefs.GetInt("trivia1save") == 0) 
		{
			
			sincronizar1 (0);
			
			
		}
		
		if (PlayerPrefs.GetInt("trivia2save") == 0) 
		{
			sincronizar2 (0);					  
			
		}
		
		if (PlayerPrefs.GetInt("trivia3save") == 0) 
		{
			sincronizar3 (0);					
			
		}
		
		if (PlayerPrefs.GetInt ("trivia4save") == 0) {
			sincronizar4 (0);					 

		}
		
	}

	public void sincronizar1(int score)
	{
		// A stored score of 0, or no score at all, is reported as synchronized without contacting
		// the server, and the save flag is left unchanged.
		if (PlayerPrefs.GetInt ("trivia1viforcoins") == 0)
		{
			
			texto.text = "puntaje sincronizado";
			
		} else
		{
			texto.text = "sincronizando..";
			StartCoroutine(uploadingtrivia1(score));
		}
	}
	
	/// <summary>
	/// Same rule as sincronizar1, using the second trivia's keys.
	/// </summary>
	public void sincronizar2(int score)
	{
		if (PlayerPrefs.GetInt("trivia2viforcoins") == 0)
		{
			
			texto.text = "puntaje sincronizado";
			
		} else
		{
			texto.text = "sincronizando..";
			StartCoroutine(uploadingtrivia2(score));
		}
	}
	
	/// <summary>
	/// Same rule as sincronizar1, using the third trivia's keys.
	/// </summary>
	public void sincronizar3(int score)
	{
		
		if (PlayerPrefs.GetInt("trivia3viforcoins") == 0)
		{
			
			texto.text = "puntaje sincronizado";
			
		} else
		{
			texto.text = "sincronizando..";
			StartCoroutine(uploadingtrivia3(score));
		}
	}	
	
	/// <summary>
	/// Same rule as sincronizar1, using the fourth trivia's keys.
	/// </summary>
	public void sincronizar4(int score)
	{
		if (PlayerPrefs.GetInt("trivia4viforcoins") == 0)
		{
			
			texto.text = "puntaje sincronizado";
			
		} else
		{
			texto.text = "sincronizando..";
			StartCoroutine(uploadingtrivia4(score));
		}
	}

	/// <summary>
	/// Checks run in order: empty name, then empty email, then an exact match between email and
	/// confirmation. Only a full pass stores the data and uploads. The score is passed on, but
	/// uploadingregistro writes no score.
	/// </summary>
	public void registrarse(int score)
	{
		if (nombre.text == string.Empty) 
		{
			texto2.text = "El campo nombre y apellido no puedes estar vacio..";
		} else if (emailinput.text == string.Empty) 
		{
			texto2.text = "El campo correo electronico no puedes estar vacio..";
		} else if (emailinput.text == confirmemailinput.text)
		{
			
			PlayerPrefs.SetString("user",nombre.text);
			PlayerPrefs.SetString("email",emailinput.text);
			
			// The dropdown index maps to a fixed group string that other scripts read through the
			// "grupo" key. An index outside 0–5 leaves any earlier group in place.
			if (grupodrop.value == 0) 
			{
				
				PlayerPrefs.SetString("grupo","CARDIO-GASTRO");
				
			} else if (grupodrop.value == 1) 
			{
				
				PlayerPrefs.SetString("grupo","DOA");
				
			} else if (grupodrop.value == 2) 
			{
				
				PlayerPrefs.SetString("grupo","NEURO");
				
			} else if (grupodrop.value == 3) 
			{
				
				PlayerPrefs.SetString("grupo","OLE");
				
			} else if (grupodrop.value == 4) 
			{
				
				PlayerPrefs.SetString("grupo","UROGYN");
				
			} else if (grupodrop.value == 5) 
			{
				// Index 5 also sets the "trivia3" and "trivia4" keys to 1.
				PlayerPrefs.SetString("grupo","ADMINISTRADOR");
				PlayerPrefs.SetInt("trivia3",1);
				PlayerPrefs.SetInt("trivia4",1);
			}
		
			// Checked here so that repeated clicks while the save is running do not create
			// duplicate records.
			if (!rgt)
			{
				rgt = true;
				StartCoroutine(uploadingregistro(score));
			}
		} else
		{
			
			texto2.text = ("El Email no coincide");
		}
	}

	/// <summary>
	/// Creates a new "gamescore" record holding only name, email and group. It then polls the save
	/// task once per frame so the main thread keeps running.
	/// </summary>
	IEnumerator uploadingregistro(int puntuacion)
	{
		// Create a new object for the High Score
		ParseObject gameScore = new ParseObject("gamescore");
		
		// give values to the object
		gameScore["playerName"] = PlayerPrefs.GetString("user");
		gameScore["email"] = PlayerPrefs.GetString("email");
		gameScore["grupo"] = PlayerPrefs.GetString("grupo");
		
		// send it to the remote database
		var saveTask = gameScore.SaveAsync();
		yield return null;
		Debug.Log ("ejecutado");
		while(!saveTask.IsCompleted) yield return null;
		
		// On failure rgt is cleared so the user can try again. On success the "registrado" flag is
		// set and cerrar is hidden in favor of abrir.
		if(saveTask.IsFaulted || saveTask.IsCanceled)
		{
			foreach (var e in saveTask.Exception.InnerExceptions) 
			{
				ParseException error = (ParseException)e;
				Debug.Log("parselogin: error message " + error.Message + "parselogin : error code: " + error.Code);
				rgt = false;
				texto2.text = "No se ha podido resgistrar por favor verifique su conexion a internet o intente de nuevo";
				
				
				
			}
		} else
		{
			rgt = false;
			texto2.text = ("Usuario registrado");
			PlayerPrefs.SetInt ("registrado",1);
			cerrar.SetActive (false);
			abrir.SetActive (true);

			Debug.Log("guardado");
		}
		
	}

	/// <summary>
	/// Each call creates a new record rather than updating an existing one, so repeated successful
	/// calls add more rows for the same email. The score comes from "trivia1viforcoins", and
	/// success sets "trivia1save" so that sincronizartodo skips this trivia afterwards.
	/// </summary>
	IEnumerator uploadingtrivia1(int puntuacion)
	{
		// Create a new object for the High Score
		ParseObject gameScore = new ParseObject("gamescore");
		
		// give values to the object
		gameScore["playerName"] = PlayerPrefs.GetString("user");
		gameScore["email"] = PlayerPrefs.GetString("email");
		gameScore["grupo"] = PlayerPrefs.GetString("grupo");
		gameScore["trivia1"] = PlayerPrefs.GetInt("trivia1viforcoins");
		
		// send it to the remote database
		var saveTask = gameScore.SaveAsync();
		yield return null;
		Debug.Log ("ejecutado");
		while(!saveTask.IsCompleted) yield return null;
		
		if(saveTask.IsFaulted || saveTask.IsCanceled)
		{
			foreach (var e in saveTask.Exception.InnerExceptions) 
			{
				ParseException error = (ParseException)e;
				
				Debug.Log("parselogin: error message " + error.Message + "parselogin : error code: " + error.Code);
				texto.text = "no se ha podido sincronizar por favor verifique su conexion a internet e intentelo nuevamente";
				
			}
		} else
		{
			texto.text = ("puntuacion sincronizada");
			PlayerPrefs.SetInt ("trivia1save",1);
			Debug.Log("guardado");
		}
		
	}
	
	
	/// <summary>
	/// Same flow as uploadingtrivia1 for the second trivia. Each error line overwrites texto, so
	/// only the last message stays visible.
	/// </summary>
	IEnumerator uploadingtrivia2(int puntuacion)
	{
		// Create a new object for the High Score
		ParseObject gameScore = new ParseObject("gamescore");
		
		// give values to the object
		gameScore["playerName"] = PlayerPrefs.GetString("user");
		gameScore["email"] = PlayerPrefs.GetString("email");
		gameScore["grupo"] = PlayerPrefs.GetString("grupo");
		gameScore["trivia2"] = PlayerPrefs.GetInt("trivia2viforcoins");
		
		// send it to the remote database
		var saveTask = gameScore.SaveAsync();
		yield return null;
		Debug.Log ("ejecutado");
		while(!saveTask.IsCompleted) yield return null;
		
		if(saveTask.IsFaulted || saveTask.IsCanceled)
		{
			foreach (var e in saveTask.Exception.InnerExceptions) 
			{
				ParseException error = (ParseException)e;
				
				texto.text = "parselogin: error message " + error.Message;
				texto.text = "parselogin : error code: " + error.Code;
				texto.text = "no se ha podido sincronizar por favor verifique su conexion a internet e intentelo nuevamente";
				
			}
		} else
		{
			texto.text = ("puntuacion sincronizada");
			PlayerPrefs.SetInt ("trivia2save",1);
		}
		
	}
	
	
	/// <summary>
	/// Updates the player's existing records instead of adding new ones. The name passed in is the
	/// PlayerPrefs key that gets set to 1 on success.
	/// </summary>
	public void actualizar(string nombretrivia)
	{
		
		recibiendo (nombretrivia);
		
	}
	
	/// <summary>
	/// Looks up every "gamescore" record whose email equals the stored one. Each match overwrites
	/// objetoactualizable and increments indice, so with three matches indice ends at 3 and only
	/// the last record is updated, once.
	/// </summary>
	public void recibiendo(string nombretrivia)
	{
		Debug.Log ("buscando");
		texto.text = string.Empty;
		
		
		var query = ParseObject.GetQuery("gamescore").WhereEqualTo("email",PlayerPrefs.GetString("email"));
		
		// The continuation runs on the main thread, which the text and Update's fields belong to.
		query.FindAsync().ContinueWith(t =>
		                               
		                               {
			if (t.IsFaulted) 
			{
				Debug.Log ("no se ha podido consultar");
				texto.text = "no se ha podido sincronizar por favor verifique su conexion a internet e intentelo nuevamente";
				
			} else
			{
				Debug.Log ("si se `pudo consultar");
				texto.text = string.Empty;
				// The query was successful.
				IEnumerable<ParseObject> results = t.Result;
				foreach (var gameScore in results)
				{
					
					
					
					objetoactualizable = gameScore;
					
					nombredetrivia = nombretrivia;
					
					indice++;
					Debug.Log ("sumando");
					
					
					
				}
			}
			
		}, TaskScheduler.FromCurrentSynchronizationContext());
		
		
		
	}

	/// <summary>
	/// Copies all four trivia scores and "triviatotal" from PlayerPrefs onto the found record and
	/// saves it, replacing whatever the server held for those fields.
	/// </summary>
	IEnumerator updatingtrivias (ParseObject gameScore, string nombretrivia)
	{
		Debug.Log ("sincronizando");
		texto.text = ("sincronizando..");

		gameScore["trivia1"] = PlayerPrefs.GetInt("trivia1viforcoins");
		gameScore["trivia2"] = PlayerPrefs.GetInt("trivia2viforcoins");
		gameScore["trivia3"] = PlayerPrefs.GetInt("trivia3viforcoins");
		gameScore["trivia4"] = PlayerPrefs.GetInt("trivia4viforcoins");
		gameScore["triviatotal"] = PlayerPrefs.GetInt("triviatotal");
		
		var saveTask = gameScore.SaveAsync();
		yield return null;
		Debug.Log ("ejecutado");
		while(!saveTask.IsCompleted) yield return null;
		
		// Both branches reset indice and subiendo, which lets Update start another update after
		// the next successful query.
		if(saveTask.IsFaulted || saveTask.IsCanceled)
		{
			foreach (var e in saveTask.Exception.InnerExceptions) 
			{
				ParseException error = (ParseException)e;
				
				texto.text = "parselogin: error message " + error.Message;
				texto.text = "parselogin : error code: " + error.Code;
				texto.text = "no se ha podido sincronizar por favor verifique su conexion a internet e intentelo nuevamente";
				Debug.Log ("no se sincronizo");
				
				indice = 0;
				subiendo = false;
			}
		} else
		{
			texto.text = ("puntuacion sincronizada");
			Debug.Log ("sincronizado con exito");
			// The name "triviatotal" is not flagged, so the total can be sent again. Any other
			// name, for example "trivia2save", is set to 1.
			if (nombredetrivia == "triviatotal") 
			{
			} else
			{
				PlayerPrefs.SetInt(nombredetrivia,1);
			}
			
			indice = 0;
			subiendo = false;
			
		}
	}	
	

	
	/// <summary>
	/// Same flow as uploadingtrivia1, using "trivia3viforcoins" and setting "trivia3save" on
	/// success.
	/// </summary>
	IEnumerator uploadingtrivia3(int puntuacion)
	{
		// Create a new object for the High Score
		ParseObject gameScore = new ParseObject("gamescore");
		
		// give values to the object
		gameScore["playerName"] = PlayerPrefs.GetString("user");
		gameScore["email"] = PlayerPrefs.GetString("email");
		gameScore["grupo"] = PlayerPrefs.GetString("grupo");
		gameScore["trivia3"] = PlayerPrefs.GetInt("trivia3viforcoins");
		
		// send it to the remote database
		var saveTask = gameScore.SaveAsync();
		yield return null;
		Debug.Log ("ejecutado");
		while(!saveTask.IsCompleted) yield return null;
		
		if(saveTask.IsFaulted || saveTask.IsCanceled)
		{
			foreach (var e in saveTask.Exception.InnerExceptions) 
			{
				ParseException error = (ParseException)e;
				
				texto.text = "parselogin: error message " + error.Message;
				texto.text = "parselogin : error code: " + error.Code;
				texto.text = "no se ha podido sincronizar por favor verifique su conexion a internet e intentelo nuevamente";
				
			}
		} else
		{
			texto.text = ("puntuacion sincronizada");
			PlayerPrefs.SetInt ("trivia3save",1);
		}
		
	}
	
	
	/// <summary>
	/// Same flow as uploadingtrivia1, using "trivia4viforcoins" and setting "trivia4save" on
	/// success.
	/// </summary>
	IEnumerator uploadingtrivia4(int puntuacion)
	{
		// Create a new object for the High Score
		ParseObject gameScore = new ParseObject("gamescore");
		
		// give values to the object
		gameScore["playerName"] = PlayerPrefs.GetString("user");
		gameScore["email"] = PlayerPrefs.GetString("email");
		gameScore["grupo"] = PlayerPrefs.GetString("grupo");
		gameScore["trivia4"] = PlayerPrefs.GetInt("trivia4viforcoins");
		
		// send it to the remote database
		var saveTask = gameScore.SaveAsync();
		yield return null;
		Debug.Log ("ejecutado");
		while(!saveTask.IsCompleted) yield return null;
		
		if(saveTask.IsFaulted || saveTask.IsCanceled)
		{
			foreach (var e in saveTask.Exception.InnerExceptions) 
			{
				ParseException error = (ParseException)e;
				
				texto.text = "parselogin: error message " + error.Message;
				texto.text = "parselogin : error code: " + error.Code;
				texto.text = "no se ha podido sincronizar por favor verifique su conexion a internet e intentelo nuevamente";
				
			}
		} else
		{
			texto.text = ("puntuacion sincronizada");
			PlayerPrefs.SetInt ("trivia4save",1);
		}
		
	}
	
	/// <summary>
	/// Sends only the player name and the given total, with no email or group, and sets "init" on
	/// success.
	/// </summary>
	IEnumerator uploadingtriviatotal(int puntuacion)
	{
		// Create a new object for the High Score
		ParseObject gameScore = new ParseObject("gamescore");
		
		// give values to the object
		gameScore["playerName"] = PlayerPrefs.GetString("user");
		gameScore["triviatotal"] = puntuacion;
		
		// send it to the remote database
		var saveTask = gameScore.SaveAsync();
		yield return null;
		Debug.Log ("ejecutado");
		while(!saveTask.IsCompleted) yield return null;
		
		if(saveTask.IsFaulted || saveTask.IsCanceled)
		{
			foreach (var e in saveTask.Exception.InnerExceptions) 
			{
				ParseException error = (ParseException)e;
				
				texto.text = "parselogin: error message " + error.Message;
				texto.text = "parselogin : error code: " + error.Code;
				texto.text = "no se ha podido sincronizar por favor verifique su conexion a internet e intentelo nuevamente";
				
			}
		} else
		{
			texto.text = ("usuario registrado");
			PlayerPrefs.SetInt ("init", 1);
		}
		
	}
	
	
}
