using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// seleccion ignores its argument and only logs.
/// </summary>
public class ejemplo : MonoBehaviour {

	public string nombredepersona = "carlos mendez";

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void seleccion(string letra){

		Debug.Log ("incorrecto");
			

	}
}
