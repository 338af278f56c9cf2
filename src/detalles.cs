/*
 * Shows the name, title, text and photo of one person on the details screen. The public fields are
 * copied to the UI every frame, so values written from outside appear on the next frame. call
 * downloads the picture at urlimagen and swaps it in on success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class detalles : MonoBehaviour
{
    // Start is called before the first frame update

    public Text nombreDoctorTexto;
    public Text tituloDoctorTexto;
    public Text contenidoDoctorTexto;
    public Image imagendoctorUi;

    public Sprite foto;
    public Sprite defaultpicture;

    public string nombre;
    public string titulo;
    public string detallesdoctor;
    public string urlimagen;
     
    void Start()
    {
        // Start runs once, on the first activation, and replaces whatever foto holds at that
        // moment with the default picture.
        foto = defaultpicture;
    }

    // Update is called once per frame
    void Update()
    {

        
            this.nombreDoctorTexto.text = this.nombre;
            this.tituloDoctorTexto.text = this.titulo;
            this.contenidoDoctorTexto.text = this.detallesdoctor;
            this.imagendoctorUi.sprite = this.foto;


    }

    public void call()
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
            foto = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f), 100f);
        }
        Debug.Log("sprite creado");

    }

}
