using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Net.Mail;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;


/// <summary>
/// Sends user feedback by SMTP with the typed text as body and the registered e-mail as subject.
/// </summary>
public class EmailUnity : MonoBehaviour
{

     public string SenderEmail ;
     public string SenderPassword;
     public string SmtpClient ;
    public int SmtpPort;

     public string para;
    public string mailenvio;
    public string password;
    public string[] adjuntos;

    public Text texto;

    public string contenido;

    



  public string correoinfo;
            
    public GameObject loading;
    public bool errormail = false;

    public Text titulo;

    public InputField bodymail;



  

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log(PlayerPrefs.GetString("email"));
    }

    // Update is called once per frame
    void Update()
    {
        titulo.text = PlayerPrefs.GetString("evento");

        correoinfo = PlayerPrefs.GetString("email");

    }


    // send the email
    public void enviar()
    {


        texto.text = "enviando..."; 

        loading.SetActive(true);

        // Delayed one second so the "enviando..." text and spinner can draw before the blocking
        // send.
        Invoke("SendEmailF", 1);

    }



    

    /// <summary>
    /// Clears the body and spinner; errormail is also cleared so the next send starts fresh.
    /// </summary>
    public void Reset()
    {
        // empty the input area
        bodymail.text = string.Empty;
        loading.SetActive(false);
        errormail = false;

    }

    // Do something if there is an error
    public void Reset2()
    {
        // empty the input area
        bodymail.text = string.Empty;
        texto.text = "no se pudo enviar su comentario por favor revise su conexion  a internet";
        loading.SetActive(false);

    }

    // The main function to send the email
    private void SendEmailF()
    {
        MailMessage mail = new MailMessage();


        // who is sending the email
        mail.From = new MailAddress("remitente@correo.example");

        // to send the email to the developer
        mail.To.Add(SenderEmail);


     
        mail.Subject = correoinfo;

        // take the user's suggestion for the message
        mail.Body = bodymail.text;

        SmtpClient smtpServer = new SmtpClient(SmtpClient);
        smtpServer.Port = SmtpPort;

        // This is who has access to the email account
        smtpServer.Credentials = new NetworkCredential(SenderEmail, SenderPassword);

        smtpServer.EnableSsl = true;


        // Process-wide callback: certificates are accepted only when there are no policy errors.
        ServicePointManager.ServerCertificateValidationCallback = delegate (object s,
           X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        { return sslPolicyErrors == SslPolicyErrors.None; };


        // Try to send the message. Show a message if there was an error
        try
        {
            // Synchronous send, so the main thread stalls until the server answers; only
            // SmtpException is caught.
            smtpServer.Send(mail);
            
        }
        catch (SmtpException ex)
        {
        
            Debug.Log("Expection: \n" + ex.ToString());
            errormail = true;

        }




        // Check if there was an error or not

        if (!errormail)
        {

            Debug.Log("success");
            texto.text = "se ha enviado su comentario..";
            Reset();

        }
        else
        {
            Debug.Log("ha ocurrido un error");
            texto.text = "no se ha podido enviar su comentario por favor revise su conexion a internet";

            // Reset runs on both paths, so the form always empties.
            Reset();
        }





    }

    // to check if the email did not send
    public void SampleCallback(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
    {
        if (e.Cancelled || e.Error != null)
        {


            Reset2();

        }
        else
        {
            Reset();

            Debug.Log("Email sent");
        }
    }






}
