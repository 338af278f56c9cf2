using UnityEngine;
using Parse;
using UnityEngine.UI;

/// <summary>
/// Empty component with no fields and no behaviour of its own.
/// </summary>
public class botonevento : MonoBehaviour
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
