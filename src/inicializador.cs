using UnityEngine;

/// <summary>
/// Runs once when the scene starts. The four trivia flags are cleared on every launch, while the
/// coin totals are only created when missing, so earned coins persist.
/// </summary>
public class inicializador : MonoBehaviour {
	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("trivia1", 0);
		PlayerPrefs.SetInt ("trivia2",0);
		PlayerPrefs.SetInt ("trivia3",0);
		PlayerPrefs.SetInt ("trivia4",0);

		if (PlayerPrefs.HasKey ("trivia1viforcoins")) {

		} else {
			PlayerPrefs.SetInt ("trivia1viforcoins", 0);
		}

		// The checks for 2 to 4 test the flag key, which was just set, so those coin keys are
		// never seeded here.
		if (PlayerPrefs.HasKey ("trivia2")) {

		} else {
			PlayerPrefs.SetInt ("trivia2viforcoins",0);
		}

		if (PlayerPrefs.HasKey ("trivia3")) {

		} else {
			PlayerPrefs.SetInt ("trivia3viforcoins",0);
		}

		if (PlayerPrefs.HasKey ("trivia4")) {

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
