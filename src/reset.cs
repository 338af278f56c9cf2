/*
 * On start, sets every round and coin value to 0 and blanks user and cedula, so registro shows its
 * form again on the next start.
 */
using UnityEngine;

public class reset : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("trivia1",0);
		PlayerPrefs.SetInt ("trivia2",0);
		PlayerPrefs.SetInt ("trivia3",0);
		PlayerPrefs.SetInt ("trivia4",0);

		PlayerPrefs.SetInt ("trivia1viforcoins", 0);
		PlayerPrefs.SetInt ("trivia2viforcoins",0);
		PlayerPrefs.SetInt ("trivia3viforcoins",0);
		PlayerPrefs.SetInt ("trivia4viforcoins",0);

		PlayerPrefs.SetString ("cedula", string.Empty);
		PlayerPrefs.SetString ("user", string.Empty);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
