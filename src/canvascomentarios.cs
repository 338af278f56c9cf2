/*
 * Sends the text typed in preguntainput to Parse as a comment, together with the user name, code
 * and email that registration stored in PlayerPrefs. callupload checks the field and starts a
 * coroutine that waits frame by frame for the save. The coroutine then reports the result in
 * texto.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Parse;
using System.Threading.Tasks;
using UnityEngine.UI;

public class canvascomentarios : MonoBehaviour
{
    public int count;

    public Text texto;

    public InputField preguntainput;

    public byte[] datos;

    public int[] lista;

    public GameObject canvascontrolador;
    public GameObject recibiendo;
    public GameObject loadingupdate;
    /// <summary>
    /// Guards against a second send while one is in flight; it is cleared when the save ends.
    /// </summary>
    public bool presionado;

    public string eventoquery;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    public void reset()
    {
        loadingupdate.SetActive(false);
        presionado = false;

        preguntainput.text = string.Empty;

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public  void callupload()
    {

        // An empty field sends nothing, and presses while a send is running are ignored.
        if (preguntainput.text != string.Empty)
        {

            if (!presionado)
            {
                presionado = true;

                loadingupdate.SetActive(true);
                StartCoroutine(uploadingobject());
            }
            
        }
        else
        {
            Debug.Log("el titulo del bloque no puede estar vacio.");
            texto.text = "El campo PREGUNTA no puede estar vacio.";
        }

         
    }

    IEnumerator uploadingobject()
    {

        // These values are empty strings when nothing was registered, and they are sent as they
        // are.
        var nombre = PlayerPrefs.GetString("user");
        var codigo = PlayerPrefs.GetString("code");

        var email = PlayerPrefs.GetString("email");

        texto.text = "Guardando por favor espere..";

        //Create an object
        var comentario = new ParseObject("D683rYqkkD");

        //Set some keys which can be a number, bool, string or Dictionary
                            
                    
        comentario["nombre_comentario"] = nombre;

        comentario["codigo_comentario"] = codigo;

        comentario["email_comentario"] = email;

        comentario["comentario"] = preguntainput.text;




        //Save the object to Parse
        Task saveTask = comentario.SaveAsync();

        Debug.Log("ejecutado");

        while (!saveTask.IsCompleted) yield return null;

        if (saveTask.IsFaulted || saveTask.IsCanceled)
        {
            foreach (var e in saveTask.Exception.InnerExceptions)
            {
                ParseException error = (ParseException)e;
                texto.text = "parselogin: error message " + error.Message;
                // Only the error code remains on screen, because it overwrites the message line.
                texto.text = "parselogin : error code: " + error.Code;

                presionado = false;
                
            }

        }
        else
        {
            texto.text = "Comentario enviado pronto le responderemos via email";
            presionado = false;
            // Success clears the input and hides the loading indicator; on failure both stay as
            // they are so the player can retry.
            this.reset();
        }

    }

   
}
