/*
 * Collects a user name, a code and an email entered twice. On valid input it stores them in
 * PlayerPrefs under user, code and email and then fires evento. If a user is already stored, Start
 * fires evento at once.
 */
using UnityEngine;
using UnityEngine.UI;
using Parse;
using UnityEngine.Events;

public class REGISTROQS : MonoBehaviour
{
    // Start is called before the first frame update
    public InputField usuario;
    public InputField codigo;
    public InputField email;
    public InputField confirmEmail;

    public Text debug;
    public UnityEvent evento;

   
    void Start()
    {
        if (PlayerPrefs.HasKey("user"))
        {
            evento.Invoke();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void registrar()
    {
        // Fields are checked in order and only the first empty one is reported. A field holding
        // only spaces counts as filled.
        if (usuario.text != string.Empty)
        {
            if (codigo.text != string.Empty)
            {
                if (email.text != string.Empty)
                {
                    if (confirmEmail.text != string.Empty)
                    {
                        // The match is exact and case-sensitive, so two entries that differ only
                        // in letter case are rejected.
                        if(email.text == confirmEmail.text)
                        {
                            // The stored email is the value other scripts use to find this
                            // player's records on Parse.
                            PlayerPrefs.SetString("user", usuario.text);
                            PlayerPrefs.SetString("code", codigo.text);
                            PlayerPrefs.SetString("email", email.text);
                            debug.text = "usuario registrado ";
                            evento.Invoke();

                        }
                        else
                        {
                            debug.text = "los campos email y confirmar email deben coincidir";

                        }
                    }
                    else
                    {
                        debug.text = "el campo confirmar email no puede estar vacio";

                    }

                }
                else
                {
                    debug.text = "el campo email no puede estar vacio";

                }
            }
            else
            {
                debug.text = "el campo codigo no puede estar vacio";

            }

        }
        else
        {

            debug.text = "el campo usuario no puede estar vacio";
        }

    }

}
