using UnityEngine;

/// <summary>
/// Empty component with no fields and no behaviour beyond Unity's lifecycle stubs.
/// </summary>
public class abriendo : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
