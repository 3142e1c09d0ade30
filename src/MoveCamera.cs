using UnityEngine;
using System.Collections;

/// <summary>
/// A trigger that moves the main camera. When a Player-tagged object enters, the target becomes the
/// camera's position then plus (xMovement, yMovement, 0).
/// </summary>
public class MoveCamera : MonoBehaviour {
	private bool isLerping = false;
	private GameObject cam;
	public float xMovement = 0.0f;
	public float yMovement = 172.0f;
	private Vector3 location = Vector3.zero;
	
	private IEnumerator Lerp() {
		while (Vector3.Distance(cam.transform.position, location) < 0.1f) {
			cam.transform.position = Vector3.MoveTowards(cam.transform.position, location, 0.1f);
			yield return new WaitForEndOfFrame();
		}
	}
	
	void Start () {
		cam = GameObject.FindGameObjectWithTag("MainCamera");
	}
	
	void Update () {
		// Check if player exists
		if (GameObject.FindGameObjectWithTag("Player") == null) return;
		
		// The camera moves 0.1 units per Update, so the default 172 vertical units take 1720
		// frames. Movement stops once the camera is within 0.1 of the target.
		if (isLerping) {
			cam.transform.position = Vector3.MoveTowards(cam.transform.position, location, 0.1f);
		}
		if (Vector3.Distance(cam.transform.position, location) < 0.1f && isLerping) {
			isLerping = false;
		}
	}
	
	void OnTriggerEnter (Collider c) {
		if (c.gameObject.tag.Equals("Player")) {
			location = cam.transform.position + new Vector3(xMovement, yMovement, 0.0f);
			isLerping = true;
			print ("Move to location " + location);
		}
	}
}
