using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Disables a quiz button once its stored value reaches limite.
/// </summary>
public class botontrivia : MonoBehaviour
{
    public string trivia;
    public Button botontriviab;

    public int limite;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.HasKey(trivia))
        {
            if (PlayerPrefs.GetInt(trivia) >= limite)
            {
                botontriviab.interactable = false;
            }
        }
        else
        {
            // Only a missing key re-enables it; a value below limite leaves it as it was.
            botontriviab.interactable = true;

        }

    }
}
