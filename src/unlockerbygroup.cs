/*
 * Checks a typed password. On a match, hides every trivia object, panel and canvasoff, then shows
 * the single trivia whose index matches the stored group. A wrong password hides panel and shows
 * panelerror.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class unlockerbygroup : MonoBehaviour {

	/// <summary>
	/// Indexed by group position, so it needs at least five entries.
	/// </summary>
	public GameObject[] trivia;
	public string pass;
	public InputField campo;

	public GameObject panel;
	public GameObject panelerror;
	public GameObject canvasoff;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void unlock()
	{
		if (campo.text == pass) 
		{
			// Group order is CARDIO-GASTRO 0, DOA 1, NEURO 2, OLE 3, UROGYN 4, matching the
			// dropdown order in signin. Any other stored group, including ADMINISTRADOR or none,
			// does nothing even after a correct password.
			if (PlayerPrefs.GetString ("grupo") == "CARDIO-GASTRO") 
			{
				for (int i = 0; i < trivia.Length; i++) 
				{
					trivia [i].SetActive (false);
				}
				panel.SetActive(false);
				canvasoff.SetActive(false);
				trivia [0].SetActive (true);
			} else if (PlayerPrefs.GetString ("grupo") == "DOA") 
			{
				for (int i = 0; i < trivia.Length; i++) 
				{
					trivia [i].SetActive (false);
				}
				panel.SetActive(false);
				canvasoff.SetActive(false);
				trivia [1].SetActive (true);
			} else if (PlayerPrefs.GetString ("grupo") == "NEURO") 
			{
				for (int i = 0; i < trivia.Length; i++) 
				{
					trivia [i].SetActive (false);
				}
				panel.SetActive(false);
				canvasoff.SetActive(false);
				trivia [2].SetActive (true);
			} else if (PlayerPrefs.GetString ("grupo") == "OLE") 
			{
				for (int i = 0; i < trivia.Length; i++) 
				{
					trivia [i].SetActive (false);
				}
				panel.SetActive(false);
				canvasoff.SetActive(false);
				trivia [3].SetActive (true);
			} else if (PlayerPrefs.GetString ("grupo") == "UROGYN") 
			{
				for (int i = 0; i < trivia.Length; i++) 
				{
					trivia [i].SetActive (false);
				}
				panel.SetActive(false);
				canvasoff.SetActive(false);
				trivia [4].SetActive (true);
			}
		} else
		{
			panel.SetActive(false);
			panelerror.SetActive(true);
		}
	}	
}
