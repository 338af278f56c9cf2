using UnityEngine;

/// <summary>
/// Opens the current event's document link in the system browser.
/// </summary>
public class downloaddocs : MonoBehaviour
{

    public string url;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame from the link stored when the event was chosen.
        url = PlayerPrefs.GetString("linkevento");
    }

    public void download()
    {

        Application.OpenURL(url);

    }
}
