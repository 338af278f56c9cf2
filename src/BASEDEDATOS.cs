/*
 * Runs a multiple-choice quiz whose questions, options, images, correct letters and coin values
 * sit in parallel arrays read at the index held in PlayerPrefs under tipo + "contador". Update
 * redraws the current question from that counter every frame. An answer button scores the answer,
 * highlights the right option and schedules Reset half a second later to move on. After the last
 * question, Reset stores the coin total, recomputes the combined trivia total, marks the quiz as
 * done under the tipo key and notifies OnSalva and the signin component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class BASEDEDATOS : MonoBehaviour
{

    /// <summary>
    /// Prefix for each PlayerPrefs key this quiz writes, so quizzes with different tipo values keep
    /// separate counters and scores.
    /// </summary>
    public string tipo;
    public GameObject signin;
    public string[] pregunta;
    public Sprite[] imagenpregunta;
    public string[] opcion1;
    public string[] opcion2;
    public string[] opcion3;
    public string[] opcion4;
    public string[] opcionCorrecta;
    public int[] ixrelorCoins;

    public Image imagenmostrar;
    public Text TextoPregunta;
    public Text TextoOpcion1;
    public Text TextoOpcion2;
    public Text TextoOpcion3;
    public Text TextoOpcion4;
    public Text Textotiempo;
    public Text TEXTOCOINS;

    public UnityEvent OnSalva;  // Agrupar el resto de ajustes que causan variables restablecidas//グループ内他設定やリセットする変数も


    public float VALOR1;

    public int TIEMPO=0;

    public float fill = 0.0f; //Porcentaje del timer.

    /// <summary>
    /// Number of questions played: Reset stays on this screen while the counter is below limite - 1
    /// and finishes the quiz on the question at limite - 1.
    /// </summary>
    public int limite;

    public GameObject barratimer;


    /// <summary>
    /// Running score of this play, raised only by correct answers and written to PlayerPrefs when
    /// the quiz ends.
    /// </summary>
    public int totalViforcoins = 0;
    public int contador = 0;
    public GameObject pantallaActual;
    public GameObject pantallaAbrir;
    public GameObject correcto;
    public GameObject incorrecto;
    public Button BOTON1;
    public Button BOTON2;
    public Button BOTON3;
    public Button BOTON4;
    public Sprite CORRECTOsprt;
    public Sprite normal;

    
    void Start()
    {

        // Every path in Start leaves the counter at 0, so each start of this component replays the
        // quiz from the first question.
        PlayerPrefs.SetInt(tipo +"contador", 0);

        Debug.Log(PlayerPrefs.GetInt(tipo +"contador"));
        
        if (PlayerPrefs.HasKey(tipo +"contador"))
        {
            PlayerPrefs.SetInt(tipo +"contador", 0);
        }
        else
        {
            PlayerPrefs.SetInt(tipo +"contador", 0);
        }


     


    }

    void Update()
    {


        

        // Redrawn every frame, so a change to the stored counter shows on the next frame with no
        // further call.
        TextoPregunta.text = pregunta[PlayerPrefs.GetInt(tipo +"contador")];


        TextoOpcion1.text = opcion1[PlayerPrefs.GetInt(tipo +"contador")];
        TextoOpcion2.text = opcion2[PlayerPrefs.GetInt(tipo +"contador")];
        TextoOpcion3.text = opcion3[PlayerPrefs.GetInt(tipo +"contador")];
        TextoOpcion4.text = opcion4[PlayerPrefs.GetInt(tipo +"contador")];

        imagenmostrar.sprite = imagenpregunta[PlayerPrefs.GetInt(tipo + "contador")];


      



        TEXTOCOINS.text = ixrelorCoins[PlayerPrefs.GetInt(tipo +"contador")] + " SUMAPOINTS";

        barratimer.GetComponent<Image>().fillAmount = fill;
        Textotiempo.text = TIEMPO.ToString();

    }



    public void Reset()
    {

        
        // Example with limite 5: counters 0 to 3 take this branch and move to the next question,
        // and counter 4 takes the else branch and ends the quiz. Five questions are played and the
        // counter finishes at 5.
        if (PlayerPrefs.GetInt(tipo +"contador") < limite-1)
        {
            pantallaActual.SetActive(false);
            // Turning the screen off and on again runs OnDisable and then OnEnable on its
            // components.
            pantallaActual.SetActive(true);

            BOTON1.image.sprite = normal;
            BOTON2.image.sprite = normal;
            BOTON3.image.sprite = normal;
            BOTON4.image.sprite = normal;
            PlayerPrefs.SetInt(tipo +"contador", PlayerPrefs.GetInt(tipo +"contador") + 1);
        }
        else
        {


            BOTON1.image.sprite = normal;
            BOTON2.image.sprite = normal;
            BOTON3.image.sprite = normal;
            BOTON4.image.sprite = normal;

            pantallaActual.SetActive(false);
            pantallaAbrir.SetActive(true);
            PlayerPrefs.SetInt(tipo +"contador", PlayerPrefs.GetInt(tipo +"contador") + 1);
            PlayerPrefs.SetInt(tipo +"viforcoins", totalViforcoins);

            // Sum of the four per-quiz coin keys; when tipo is one of trivia1 to trivia4, the
            // value just written above is part of it.
            PlayerPrefs.SetInt("triviatotal", PlayerPrefs.GetInt("trivia1viforcoins") + PlayerPrefs.GetInt("trivia2viforcoins") + PlayerPrefs.GetInt("trivia3viforcoins") + PlayerPrefs.GetInt("trivia4viforcoins"));

            PlayerPrefs.SetInt(tipo, PlayerPrefs.GetInt(tipo +"contador"));
            // The second write wins, so the tipo key ends at 1, the value botonera checks before
            // making its button non-interactable.
            PlayerPrefs.SetInt(tipo, 1);
            Debug.Log(PlayerPrefs.GetInt(tipo +"contador"));
           Debug.Log(PlayerPrefs.GetInt(tipo +"tiempo"));

            OnSalva.Invoke();  
            signin.GetComponent<signin>().actualizar(tipo);
        }




    }




    public void mostrarcorrecto()
    {




        // Letters map A to BOTON1 through D to BOTON4. The comparison is exact, so any other
        // string, lower-case letters included, highlights nothing.
        if (opcionCorrecta[PlayerPrefs.GetInt(tipo +"contador")] == "A")
        {
            BOTON1.image.sprite = CORRECTOsprt;
           
           
        }
        else if(opcionCorrecta[PlayerPrefs.GetInt(tipo +"contador")] == "B")
        {
            BOTON2.image.sprite = CORRECTOsprt;
        }
        else if (opcionCorrecta[PlayerPrefs.GetInt(tipo +"contador")] == "C")
        {
            BOTON3.image.sprite = CORRECTOsprt;
        }
        else if (opcionCorrecta[PlayerPrefs.GetInt(tipo +"contador")] == "D")
        {
            BOTON4.image.sprite = CORRECTOsprt;
        }



    }



    public void seleecion1()
    {
        // A tap while the answer is still shown is ignored, so it neither scores nor advances twice.
        if (IsInvoking("Reset")) return;


        // Both branches highlight the right option and schedule Reset, so a wrong answer only
        // forgoes the coins. Example: if ixrelorCoins at the current counter is 10, a correct tap
        // raises totalViforcoins by 10.
        if ("A" == opcionCorrecta[PlayerPrefs.GetInt(tipo +"contador")])
        {

            totalViforcoins = totalViforcoins + ixrelorCoins[PlayerPrefs.GetInt(tipo +"contador")];


            mostrarcorrecto();

            Invoke("Reset", 0.5f);


        }
        else
        {

            mostrarcorrecto();

            Invoke("Reset", 0.5f);
        }




    }

    public void seleecion2()
    {
        // seleecion2 to seleecion4 repeat the flow of seleecion1 for the letters B, C and D.
        if (IsInvoking("Reset")) return;


        if ("B" == opcionCorrecta[PlayerPrefs.GetInt(tipo +"contador")])
        {
            totalViforcoins = totalViforcoins + ixrelorCoins[PlayerPrefs.GetInt(tipo +"contador")];

            mostrarcorrecto();

            Invoke("Reset", 0.5f);


        }
        else
        {

            mostrarcorrecto();
            Invoke("Reset", 0.5f);

        }



    }

    public void seleecion3()
    {
        if (IsInvoking("Reset")) return;


        if ("C" == opcionCorrecta[PlayerPrefs.GetInt(tipo +"contador")])
        {
            totalViforcoins = totalViforcoins + ixrelorCoins[PlayerPrefs.GetInt(tipo +"contador")];
            mostrarcorrecto();

            Invoke("Reset", 0.5f);

        }
        else
        {
            mostrarcorrecto();

            Invoke("Reset", 0.5f);

        }



    }

    public void seleecion4()
    {
        if (IsInvoking("Reset")) return;

        if ("D" == opcionCorrecta[PlayerPrefs.GetInt(tipo +"contador")])
        {
            totalViforcoins = totalViforcoins + ixrelorCoins[PlayerPrefs.GetInt(tipo +"contador")];
            mostrarcorrecto();

            Invoke("Reset", 0.5f);


        }
        else
        {
            mostrarcorrecto();

            Invoke("Reset", 0.5f);

        }



    }
}
