using UnityEngine;

public class DeathPanel : MonoBehaviour {
	void Start () {
	}

	/// <summary>
	/// Destroys whatever touches the panel, the player included, by collision or as a trigger.
	/// </summary>
	void OnCollisionEnter(Collision c) {
		
		//Destroy the object that collided with this trigger
		Destroy(c.gameObject);
	}
	
	void OnTriggerEnter(Collider c) {
		//Destroy the object in the trigger
		Destroy(c.gameObject);
	}

	void Update () {
	}
}
