using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class unlocker : MonoBehaviour {

	public string contrasena;
	public InputField inputtxt;

	public UnityEvent onlick;
	public UnityEvent onerror;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ingresar()
	{
		// Exact, case-sensitive comparison. A match fires onlick and anything else fires onerror.
		if (inputtxt.text == contrasena) 
		{
			onlick.Invoke();
		} else
		{
			onerror.Invoke();
		}
	}
}
