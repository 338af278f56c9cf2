/*
 * Uploads to Parse the name, title and content typed into the input fields, together with a file
 * whose path is read from the "ruta" preference. It works in two steps: first it saves the file,
 * then it saves an object that points at it, in the class named by the "evento" preference.
 * loadfoto or loadpdf must run first, because they fill datos and set cargado; subir and subirpdf
 * check the fields and start the chain. The estado flag drives the loading overlay: Update hides
 * the overlay whenever estado is false, and each upload coroutine sets estado to false when it
 * finishes or fails.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;
using Parse;
using System.Threading.Tasks;

public class photo : MonoBehaviour {
	public bool cargado;
	public InputField nombre;
	public InputField titulo;
	public InputField contenido;
	private WebCamTexture webCamTexture;
	public GameObject plano2;
	private Texture2D picture;
	public Text texto;
	public int level;
	public ParseFile archivo;
	public int count;
	public bool pro;
	public Image imagendoctor;
	public GameObject canvascontroller;
	public GameObject loading;
	public bool estado;
    public Text textoarchivo;
    public GameObject dropmenu;
    public byte[] datos;
    public string path;
	public string eventoquery;
	void Start () {
		// This is created here so that repeat can play it; no other method in the class reads it.
		webCamTexture = new WebCamTexture ();
	}


	public void loadfoto() {
		// The 1024x1024 size is only a starting point, since LoadImage resizes the texture to the
		// image's own dimensions.
		Texture2D marco = new Texture2D (1024, 1024);

		path = PlayerPrefs.GetString ("ruta");
		// If the read throws, the method stops before cargado is set.
		datos = File.ReadAllBytes(path);

		marco.LoadImage(datos);
		imagendoctor.sprite=Sprite.Create(marco,new Rect(0,0,marco.width,marco.height),new Vector2(0.5f,0.5f),100);
		cargado = true;

	}

    public void loadpdf() {


        path = PlayerPrefs.GetString("ruta");
        textoarchivo.text = path;
        datos = File.ReadAllBytes(path);
        cargado = true;
    }
	public void subir() {
		// The checks run in this order: image, nombre, titulo, contenido. Only the first one that
		// fails is reported in texto.
		if (cargado == true) {
			if (this.nombre.text != string.Empty) {
				if (titulo.text != string.Empty) {
					if (contenido.text != string.Empty) {
						
						StartCoroutine (uploading ());
						// Setting estado to true keeps Update from hiding the overlay until a
						// coroutine sets it back to false.
						loading.SetActive (true);
						estado = true;
						Debug.Log ("subiendo");
					} else {
						Debug.Log ("el campo contenido no puede estar vacio");
						texto.text = "el campo contenido no puede estar vacio";
					}
				} else {
					Debug.Log ("el campo titulo no puede estar vacio");
					texto.text = "el campo titulo no puede estar vacio";
				}
			} else {
				Debug.Log ("el campo nombre no puede estar vacio");
				texto.text = "el campo nombre no puede estar vacio";
			}
		} else { texto.text = "por favor añada una imagen"; 
		}
	}


	/// <summary>
	/// The PDF path needs only nombre; its chain never reads titulo or contenido.
	/// </summary>
	public void subirpdf() {
		if (cargado == true) {
			if (this.nombre.text != string.Empty) {
						
				StartCoroutine (uploadingpdf ());
				loading.SetActive (true);
				estado = true;
				Debug.Log ("subiendo");
			} else {
				Debug.Log ("el campo nombre no puede estar vacio");
				texto.text = "el campo nombre no puede estar vacio";
			}
		} else { texto.text = "por favor añada una imagen"; 
		}
	}











	public void Update() {
		// Because this is read every frame, the class used by the upload objects is whatever
		// "evento" holds when those objects are created.
		eventoquery = PlayerPrefs.GetString ("evento");
		// Setting estado back to true means the overlay is hidden once per completion rather than
		// every frame.
		if (estado == false) {
			loading.SetActive (false);
			estado = true;
		}
	}

	private IEnumerator uploading() 
	{
		
		Texture2D marco = new Texture2D (1024, 1024);
		// Decoding and re-encoding as PNG makes the bytes match the imagen.png name, whatever
		// format the file was read in.
		marco.LoadImage(datos);
		datos = marco.EncodeToPNG ();

		this.archivo = new ParseFile("imagen.png", datos);
		Task saveTask=this.archivo.SaveAsync();

		Debug.Log("subiendo");
		// Checking IsCompleted each frame keeps the wait on the main thread, so the UI writes that
		// follow also run there.
		while (saveTask.IsCompleted==false) {
			yield return null;
		}

		if (saveTask.IsFaulted || saveTask.IsCanceled)
		{
			foreach (var e in saveTask.Exception.InnerExceptions)
			{
				ParseException error = (ParseException)e;
				texto.text="parselogin: error message " + error.Message;

				texto.text="parselogin : error code: "+ error.Code;
				estado = false;
			}// Now let the user know
		}

		else 
		{
			texto.text = "foto guardada";
			// The object is created only after the file has saved, because it stores that saved
			// ParseFile in imagencurriculo.
			StartCoroutine(uploadingobject());
		}

	}



	private IEnumerator uploadingobject() 
	{
		// The fields are read from the inputs at this point, not when subir ran.
		ParseObject expositor = new ParseObject(eventoquery);
		expositor["nombre_expositor"] = this.nombre.text;
		expositor["titulo_expositor"] = titulo.text;
		expositor["contenido_expositor"] = contenido.text;
		expositor["imagencurriculo"] = archivo;

		Task saveTask=expositor.SaveAsync();
		Debug.Log("ejecutado");
		while (saveTask.IsCompleted==false) {
			yield return null;
		}


		if (saveTask.IsFaulted || saveTask.IsCanceled)
		{
			foreach (var e in saveTask.Exception.InnerExceptions)
			{
				ParseException error = (ParseException)e;
				texto.text="parselogin: error message " + error.Message;

				texto.text="parselogin : error code: "+ error.Code;
				estado = false;
			}// Now let the user know
		}

		else
		{
			texto.text="expositor sincronizado";
			estado = false;
			// On success, this moves to screen 4 and calls reset on that canvas's
			// retrieveexpositor component.
			this.canvascontroller.GetComponent<canvascontroller> ().changuescreen (4);
			this.canvascontroller.GetComponent<canvascontroller> ().canvas [4].GetComponent<retrieveexpositor> ().reset ();

		}
	}



	/// <summary>
	/// The count is written by a continuation in a later frame, on the main thread where the error
	/// text can be shown, so the check below reads the count from an earlier call, not this one.
	/// </summary>
	public void revisar() {
		ParseQuery<ParseObject> query =ParseObject.GetQuery("prendas").WhereEqualTo("categoria","evento").WhereEqualTo("tipo","superior");
		query.CountAsync().ContinueWith(t =>
			{
				if (t.IsFaulted){
					texto.text = "ha ocurrido un error, revise su conexion a internet";
				}
				else {
					count = t.Result;
				}
				
			}, TaskScheduler.FromCurrentSynchronizationContext());
		// At 5 or more stored items the upload runs only when pro is true; below 5 it always runs.
		if (count >= 5) {
			if (pro == false) {
				texto.text = "has alcanzado el limite de prendas para esta categoria, descarga la version pro para usar la aplicacion sin limites";
			} else {
				StartCoroutine (uploading ());
			}
		} else {
			StartCoroutine (uploading());
		}
	}


	public void consulta() {
		ParseQuery<ParseObject> query =ParseObject.GetQuery("prendas").WhereEqualTo("categoria","evento").WhereEqualTo("tipo","superior");
		// This continuation is given no scheduler, so it only writes count and logs, and touches
		// no UI.
		query.CountAsync().ContinueWith(t =>
	    {
		if (t.IsFaulted){
				Debug.Log("ha ocurrido un error, revise su conexion a internet");
			}
		else {
					count = t.Result;
					Debug.Log(count);
			}
			
	  });

	}
    private IEnumerator uploadingpdf()
    {

        // The bytes are stored exactly as read, with no re-encoding, under the name doc.pdf.
        this.archivo = new ParseFile("doc.pdf", datos);
        Task saveTask = this.archivo.SaveAsync();
        Debug.Log("subiendo");
        while (saveTask.IsCompleted == false)
        {
            yield return null;
        }
        if (saveTask.IsFaulted || saveTask.IsCanceled)
        {
            foreach (var e in saveTask.Exception.InnerExceptions)
            {
                ParseException error = (ParseException)e;
                texto.text = "parselogin: error message " + error.Message;

                texto.text = "parselogin : error code: " + error.Code;
                estado = false;
            }// Now let the user know
        }

        else
        {
            texto.text = "foto guardada";
            StartCoroutine(uploadingobjectpdf());
        }
    }


    private IEnumerator uploadingobjectpdf()
    {
        ParseObject documento = new ParseObject(eventoquery);
        documento["nombre_doc"] = this.nombre.text;
        documento["documento"] = archivo;

        Task saveTask = documento.SaveAsync();
        Debug.Log("ejecutado");
        while (saveTask.IsCompleted == false)
        {
            yield return null;
        }


        if (saveTask.IsFaulted || saveTask.IsCanceled)
        {
            foreach (var e in saveTask.Exception.InnerExceptions)
            {
                ParseException error = (ParseException)e;
                texto.text = "parselogin: error message " + error.Message;

                texto.text = "parselogin : error code: " + error.Code;
                estado = false;
            }// Now let the user know
        }

        else
        {
            texto.text = "expositor sincronizado";
            estado = false;
            this.canvascontroller.GetComponent<canvascontroller>().changuescreen(4);
            this.canvascontroller.GetComponent<canvascontroller>().canvas[4].GetComponent<retrieveexpositor>().reset();
        }
    }

    public void repeat () {
		webCamTexture.Play ();
		dropmenu.gameObject.SetActive (false);
		GetComponent<Renderer> ().enabled = true;
	}

}
