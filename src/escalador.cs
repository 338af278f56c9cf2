using Parse;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Forces a scale of 1 every frame, undoing any scale change made by reparenting under a layout.
/// </summary>
public class escalador : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale = new Vector3 (1, 1, 1);
	}
}
