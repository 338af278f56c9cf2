using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Disables its button once PlayerPrefs key tipo is 1, as set after that quiz ends.
/// </summary>
public class botonera : MonoBehaviour
{
    public string tipo;
    // Start is called before the first frame update
   
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
        if (PlayerPrefs.GetInt(tipo) == 1)
        {
            gameObject.GetComponent<Button>().interactable = false;
        }
       
    }
}
