using UnityEngine;

/// <summary>
/// Has no behaviour; it only serves as a component attached in scenes.
/// </summary>
public class scoreshowing : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
