/*
 * Each frame, enables its Button only while the PlayerPrefs key named by tipo is not 1 and the key
 * tipo plus "viforcoins" holds a nonzero score.
 */
using UnityEngine;
using UnityEngine.UI;

public class sincronizador : MonoBehaviour {

	public string tipo;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
			if (PlayerPrefs.GetInt (tipo) == 1) 
			{
				gameObject.GetComponent<Button> ().interactable = false;
				
				
			} else
			{
				
					if (PlayerPrefs.GetInt (tipo + "viforcoins") == 0) 
					{
						gameObject.GetComponent<Button> ().interactable = false;
				
					} else
					{
						gameObject.GetComponent<Button> ().interactable = true;
				
					}
			}

	}
}
