using UnityEngine;

/// <summary>
/// Copies MegaMan's position every frame; MegaMan must exist in the scene at Start.
/// </summary>
public class followmega : MonoBehaviour {
private GameObject mega;

	// Use this for initialization
	void Start () {
	mega = GameObject.Find("MegaMan");
	}
	
	// Update is called once per frame
	void Update () {
	transform.position = mega.transform.position; 
	}
}
