/*
 * On each start, sets the four round values to 0 but creates each coin key and the total at 0 only
 * when it is missing, so earned coins carry over between launches.
 */
using UnityEngine;

public class inicializador : MonoBehaviour {
	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("trivia1", 0);
		PlayerPrefs.SetInt ("trivia2",0);
		PlayerPrefs.SetInt ("trivia3",0);
		PlayerPrefs.SetInt ("trivia4",0);

		// An empty branch leaves an existing coin value untouched.
		if (PlayerPrefs.HasKey ("trivia1viforcoins")) {

		} else {
			PlayerPrefs.SetInt ("trivia1viforcoins", 0);
		}

		if (PlayerPrefs.HasKey ("trivia2viforcoins")) {

		} else {
			PlayerPrefs.SetInt ("trivia2viforcoins",0);
		}

		if (PlayerPrefs.HasKey ("trivia3viforcoins")) {

		} else {
			PlayerPrefs.SetInt ("trivia3viforcoins",0);
		}

		if (PlayerPrefs.HasKey ("trivia4viforcoins")) {

		} else {
			PlayerPrefs.SetInt ("trivia4viforcoins",0);
		}

		if (PlayerPrefs.HasKey ("triviatotal")) {

		} else {
			PlayerPrefs.SetInt ("triviatotal", 0);
		}

	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
