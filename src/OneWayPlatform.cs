using UnityEngine;

public class OneWayPlatform : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
  /// <summary>
  /// Becomes solid again once the player has passed through.
  /// </summary>
  void OnTriggerExit (Collider c){
    if (c.transform.gameObject.tag == "Player")
    {
      collider.isTrigger = false;
    }
  }
	// Update is called once per frame
	void Update () {
    RaycastHit hit;
    // An object named "Sphere" within 3 units below makes the platform passable until the player
    // leaves it.
    if (Physics.Raycast(transform.position, -Vector3.up, out hit, 3))
    {
      if (hit.transform.gameObject.name == "Sphere")
      {
        collider.isTrigger = true;
      }
    }
	}
}
