using UnityEngine;

public class openning : MonoBehaviour {
	
	public GameObject[] pantallaabrir;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Activates the screen at the given index. An index outside the array throws.
	/// </summary>
	public void open(int numero)
	{
		pantallaabrir [numero].SetActive(true);
	}
}
