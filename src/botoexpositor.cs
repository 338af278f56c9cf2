/*
 * Backs one list entry for a person whose name, title, text and picture are stored in a Parse
 * class named by the "evento" value in PlayerPrefs. The entry can download its picture, pass its
 * data to the detalles screen and open it, or delete its Parse object. Deletion finishes on a
 * Parse callback thread that only raises borrado. Update then hides the loading indicator and
 * reloads the list on canvas 4.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Parse;

public class botoexpositor : MonoBehaviour
{

    public string nombre;
    public string titulo;
    public Text infodoctor;
    public string contenido;

    public string urlimagen;

    /// <summary>
    /// Parse object id that borrando uses to fetch and then delete this entry.
    /// </summary>
    public string objectid;

    public bool borrado;

    public string eventoclase;

    public GameObject loading;

    public Image imagendoctor;

    public Text nombretexto;
    public Text titulotexto;

    public GameObject detalles;

    public Sprite imagenperfil;

    /// <summary>
    /// Index into canvascontroller.canvas of the screen that holds the detalles component.
    /// </summary>
    public int pantallaabrir;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        eventoclase = PlayerPrefs.GetString("evento");

        nombretexto.text = nombre;
        titulotexto.text = titulo;

        // borrado is raised by the Parse callback thread; the list is reloaded here on the main
        // thread.
        if (borrado)
        {
            borrado = false;
            // canvas[4] must carry a retrieveexpositor component, whose reset is called whatever
            // the delete outcome.
            GameObject.FindGameObjectWithTag("canvascontroller").GetComponent<canvascontroller>().canvas[4].GetComponent<retrieveexpositor>().loading.SetActive(false);
            GameObject.FindGameObjectWithTag("canvascontroller").GetComponent<canvascontroller>().canvas[4].GetComponent<retrieveexpositor>().reset();
        }

      
    }

    public void llamada()
    {
        StartCoroutine(cargarimagen());
    }

    public IEnumerator cargarimagen()
    {

        WWW www = new WWW(urlimagen);

        Debug.Log("descargando imagen");
        yield return www;
        Debug.Log("imagen descargada");


        // A failed download, an empty URL among them, keeps the photo shown.
        if (string.IsNullOrEmpty(www.error))
        {
            // The sprite covers the whole texture, with its pivot at the centre and 100 pixels per
            // unit.
            imagenperfil = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f), 100f);

            imagendoctor.sprite = imagenperfil;
        }

        Debug.Log("sprite creado");


    }


    public void mostrardetalles()
    {
        GameObject.FindGameObjectWithTag("canvascontroller").GetComponent<canvascontroller>().canvas[pantallaabrir].GetComponent<detalles>().nombre = nombre;
        GameObject.FindGameObjectWithTag("canvascontroller").GetComponent<canvascontroller>().canvas[pantallaabrir].GetComponent<detalles>().titulo = titulo;
        GameObject.FindGameObjectWithTag("canvascontroller").GetComponent<canvascontroller>().canvas[pantallaabrir].GetComponent<detalles>().detallesdoctor = contenido;
        GameObject.FindGameObjectWithTag("canvascontroller").GetComponent<canvascontroller>().canvas[pantallaabrir].GetComponent<detalles>().urlimagen = urlimagen;

       // imagenperfil keeps whatever sprite it already had until a download succeeds.
       GameObject.FindGameObjectWithTag("canvascontroller").GetComponent<canvascontroller>().canvas[pantallaabrir].GetComponent<detalles>().foto = imagenperfil;
       

        // The fields are set before the screen switch, so the detalles screen shows them from its
        // next Update.
        GameObject.FindGameObjectWithTag("canvascontroller").GetComponent<canvascontroller>().changuescreen(pantallaabrir);

    }

    public void borrando()
    {
        GameObject.FindGameObjectWithTag("canvascontroller").GetComponent<canvascontroller>().canvas[4].GetComponent<retrieveexpositor>().loading.SetActive(true);

        Debug.Log("eliminando");

        // eventoclase comes from the last Update, so the class queried is the one in PlayerPrefs
        // at that time.
        var query = ParseObject.GetQuery(eventoclase);
        //get doc
        query.GetAsync(objectid).ContinueWith(t =>
        {

            if (t.IsFaulted)
            {
                Debug.Log("no se ha podido borrar el objeto");
                // Failure and success both raise borrado, so the list is reloaded even when
                // deletion fails.
                borrado = true;

            }
            else
            {

                // Waits for the delete to finish before reading its status.
                var deleteTask = t.Result.DeleteAsync();
                while (!deleteTask.IsCompleted)
                {
                }

                if (deleteTask.IsFaulted || deleteTask.IsCanceled)
                {
                    foreach (var e in deleteTask.Exception.InnerExceptions)
                    {
                        Debug.Log("no se ha podido borrar el objeto");
                        borrado = true;
                    }

                }
                else
                {
                    
                    Debug.Log("objeto borrado");
                    borrado = true;

                }

            }

        });

    }
}
