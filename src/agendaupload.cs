/*
 * Builds an agenda entry from an hour, a minute and a title, and saves it to a Parse class named
 * by the "evento" value in PlayerPrefs. The stepper methods change hora and minuto, and Update
 * shows them. callupload starts a coroutine that waits for the save. On success the coroutine
 * switches to screen 2, reloads the agenda list and clears this form.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Parse;
using System.Threading.Tasks;
using UnityEngine.UI;

public class agendaupload : MonoBehaviour
{
    public int count;

    public Text texto;
    public Text horatexto;
    public Text minutotexto;

    public InputField nombredelbloque;

   
    public byte[] datos;

    public int hora;
    public int minuto;

    public GameObject canvascontrolador;
    public GameObject recibiendo;
    public GameObject loadingupdate;
    /// <summary>
    /// Blocks a second upload while one is in flight; it is cleared when the save ends either way.
    /// </summary>
    public bool presionado;
    public string eventoquery;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    public void reset()
    {
        hora = 0;
        minuto = 0;
        nombredelbloque.text = string.Empty;
        loadingupdate.SetActive(false);
        presionado = false;
        texto.text = string.Empty;
    }

    // Update is called once per frame
    void Update()
    {
        eventoquery= PlayerPrefs.GetString("evento");
        horatexto.text = hora.ToString();
        minutotexto.text = minuto.ToString();
    }

    /// <summary>
    /// Minutes wrap on their own: 59 plus one gives 0 without changing hora.
    /// </summary>
    public void plusmin()
    {
        if (minuto == 59)
        {
            minuto = 0;
        }
        else
        {
            minuto++;

        }
    }

    public void plushora()
    {
        // Hours range from 0 to 23 and wrap, so 23 plus one gives 0.
        if (hora == 23)
        {
            hora = 0;
        }
        else
        {
            hora++;

        }
    }

    public void minushorahora()
    {
        if (hora == 0)
        {
            hora = 23;
        }
        else
        {
            hora--;

        }
    }

    public void minusminuto()
    {
        if (minuto == 0)
        {
            minuto = 59;
        }
        else
        {
            minuto--;

        }
    }
    
    public  void callupload()
    {

        if (nombredelbloque.text == string.Empty)
        {
            Debug.Log("el titulo del bloque no puede estar vacio.");
            texto.text = "el titulo del bloque no puede estar vacio.";
        }
        else
        {
            if (!presionado)
            {
                presionado = true;
                loadingupdate.SetActive(true);
                StartCoroutine(uploadingobject());
            }
            
        }

         
    }

    IEnumerator uploadingobject()
    {
        texto.text = "guardando por favor espere..";

        //Create an object
        var bloque = new ParseObject(eventoquery);

        //Set some keys which can be a number, bool, string or Dictionary

        bloque["hora_agenda"] = hora;
        bloque["min_agenda"] = minuto;
        bloque["accion_agenda"] = nombredelbloque.text;
       
        

        //Save the object to Parse
        Task saveTask = bloque.SaveAsync();

        Debug.Log("ejecutado");

        while (!saveTask.IsCompleted) yield return null;

        // On failure the form and the loading indicator stay as they are, and the cleared flag
        // lets the entry be sent again.
        if (saveTask.IsFaulted || saveTask.IsCanceled)
        {
            foreach (var e in saveTask.Exception.InnerExceptions)
            {
                ParseException error = (ParseException)e;
                texto.text = "parselogin: error message " + error.Message;
                // This assignment replaces the message above, so the error code is what stays on
                // screen.
                texto.text = "parselogin : error code: " + error.Code;

                presionado = false;



            }

        }
        else
        {
            texto.text = "nuevo bloque guardado";
            presionado = false;

            // The screen switches first, then the list reloads, then this form is cleared.
            canvascontrolador.GetComponent<canvascontroller>().changuescreen(2);
            recibiendo.GetComponent<retrieveagenda>().reset();
            this.reset();
        }

    }
}
