using UnityEngine;
using UnityEngine.UI;

public class usuario : MonoBehaviour {


	public InputField nombres;
	public InputField apellidos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void saving()
	{
		if (nombres.text != string.Empty && apellidos.text != string.Empty) 
		{
			// The name is saved only when both fields are filled, under the key "User" with a
			// capital U.
			PlayerPrefs.SetString("User",nombres.text + " " + apellidos.text);
		}
	}
}
