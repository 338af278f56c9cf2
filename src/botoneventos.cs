/*
 * Button for one event. Update shows its label and name, and seleccion stores texto as "evento"
 * and linkurl as "linkevento" in PlayerPrefs for other screens to read, then switches to screen 1.
 */
using UnityEngine;
using Parse;
using UnityEngine.UI;

public class botoneventos : MonoBehaviour
{
    public Text textoboton;
    public Text textourl;
    public Text textonombre;

    public string texto;
    public string linkurl;
    public string nombrepregunta;
    




    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        textoboton.text = texto;
        textonombre.text = nombrepregunta;

    }



    public void seleccion()
    {

        PlayerPrefs.SetString("evento", texto);
        PlayerPrefs.SetString("linkevento", linkurl);

        Debug.Log(PlayerPrefs.GetString("evento"));

        GameObject.FindGameObjectWithTag("canvascontroller").GetComponent<canvascontroller>().changuescreen(1);

    }


  

}
