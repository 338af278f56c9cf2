using UnityEngine;
using UnityEngine.UI;

public class totalscore : MonoBehaviour {


	public Text textscore;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Read every frame, and an unset "triviatotal" shows 0.
		textscore.text = PlayerPrefs.GetInt ("triviatotal").ToString();
	}
}
