/*
 * Sends the player's trivia coin totals to Parse "gamescore" objects, found by the email stored in
 * PlayerPrefs. Queries and saves finish in Parse task continuations off the main thread.
 * sincronizar2 reports its result through estado, and Update, on the main thread, turns that
 * result into UI changes and resets it. Update also copies the four trivia totals from PlayerPrefs
 * every frame, and those fields are the values sincronizar2 sends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Parse;
using UnityEngine.UI;

public class Back4appConnectionSample : MonoBehaviour
{
    public GameObject loading;
    public GameObject pantallaabrir2;
    public Button sincrobuton;

    public int trivia1;
    public int trivia2;
    public int trivia3;
    public int trivia4;

    public GameObject errorregistro;

    /// <summary>
    /// Result flag shared with the callback thread: "1" after a failed save, "2" after a good one,
    /// and "0" once Update has handled it.
    /// </summary>
    public string estado;

    public Button botonresgitro;

    public bool consultado;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
       trivia1  = PlayerPrefs.GetInt("trivia1viforcoins");
        trivia2 = PlayerPrefs.GetInt("trivia2viforcoins");
        trivia3 = PlayerPrefs.GetInt("trivia3viforcoins");
        trivia4 = PlayerPrefs.GetInt("trivia4viforcoins");

        // Both outcomes show the same screen and re-enable the sync button. The flag goes back to
        // "0" first, so this block runs once per result.
        if (estado == "1")
        {
            estado = "0";
            pantallaabrir2.SetActive(true);
            sincrobuton.interactable = true;
        }

        if (estado == "2")
        {
            estado = "0";
            pantallaabrir2.SetActive(true);
            sincrobuton.interactable = true;
        }
    }
    public void consultaregistro(string tipo, int score)
    {
        Debug.Log("consultaNDO PARA SINCRONIZAR");

        Debug.Log(PlayerPrefs.GetString("email"));
        // Every object whose email field equals the stored email is updated, so zero matches
        // update nothing and duplicates are each updated.
        var query = ParseObject.GetQuery("gamescore")
                  .WhereEqualTo("email", PlayerPrefs.GetString("email"));


        query.FindAsync().ContinueWith(t =>
         {
             // A failed query is only logged; nothing is shown to the player.
             if (t.IsFaulted)
             {
                 // Something went wrong
                 Debug.Log("no existe");
             }
             else
             {


                 IEnumerable<ParseObject> results = t.Result;

                 foreach (var item in results)
                 {

                     string objetoid = item.ObjectId;
                     sincronizar(item, tipo, score);
                     Debug.Log(objetoid);
                 }

             }

         });

    }

    public void activapantalla()
    {

        PlayerPrefs.SetInt("correcto", 1);
    }

    public void activapantalla2()
    {

        PlayerPrefs.SetInt("error", 1);
    }

    public void consultaregistro2()
    {
        var query = ParseObject.GetQuery("gamescore")
                  .WhereEqualTo("email", PlayerPrefs.GetString("email"));

        query.FindAsync().ContinueWith(t =>
         {
             if (t.IsFaulted)
             {
                 Debug.Log("no existe");
             }
             else
             {
                 foreach (var item in t.Result)
                 {
                     sincronizar2(item);
                 }
             }
         });
    }

    public void sincronizar(ParseObject objeto, string celda, int puntuacion)
    {

        // The object is first saved unchanged. Only in the continuation is the score set under the
        // key celda and saved again, and that second save is not awaited.
        objeto.SaveAsync().ContinueWith(t =>
        {
            //scoreあぷだて
            objeto[celda] = puntuacion;


            objeto.SaveAsync();

        });




    }

    public void sincronizar2(ParseObject objeto)
    {
        Debug.Log("sincronizar2");


        objeto.SaveAsync().ContinueWith(t =>
        {
            //scoreあぷだて
            objeto["trivia1"] = trivia1;
            objeto["trivia2"] = trivia2;
            objeto["trivia3"] = trivia3;
            objeto["trivia4"] = trivia4;



            // The four values are the ones Update last copied from PlayerPrefs.
            var saveTask = objeto.SaveAsync();

            Debug.Log("ejecutado");

            // Blocks this continuation thread until the save ends, so its status can be read here.
            while (!saveTask.IsCompleted)
            {
            }

            if (saveTask.IsFaulted || saveTask.IsCanceled)
            {
                foreach (var e in saveTask.Exception.InnerExceptions)
                {
                    ParseException error = (ParseException)e;
                    Debug.Log("parselogin: error message " + error.Message);
                    Debug.Log("parselogin : error code: " + error.Code);
                    Debug.Log("no se ha podido registrar el usuario.");
                    // On failure the button is re-enabled here as well as in Update; consultado is
                    // cleared on both outcomes.
                    estado = "1";

                    consultado = false;
                    sincrobuton.interactable = true;

                }

            }
            else
            {
                Debug.Log("usuario registrado");
                estado = "2";

                consultado = false;
            }

        });




    }



    public void sincronizando()
    {


        // Create new ParseObject
        var gameScore = new ParseObject("GameSocre");
        // Writes a fixed sample record and neither waits for the save nor checks its result.
        gameScore["score"] = 17897;
        gameScore["playerName"] = "jugador prueba";

        // Save to Back4app Cloud
        gameScore.SaveAsync();

    }
}
