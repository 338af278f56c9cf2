using UnityEngine;

/// <summary>
/// Shows one screen at a time from the canvas array.
/// </summary>
public class canvascontroller : MonoBehaviour
{
    public GameObject[] canvas;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Hides all first so exactly one stays active; an index out of range throws after all are
    /// hidden.
    /// </summary>
    public void changuescreen(int numeroPantalla)
    {
        for (int i = 0; i < canvas.Length; i ++)
        {
            canvas[i].SetActive(false);
        }

        canvas[numeroPantalla].SetActive(true);


    }
}
