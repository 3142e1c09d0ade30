using UnityEngine;

public class PlayerShot : MonoBehaviour {

	private Vector3 startLoc;
	public float damage; //Amount of damage that the shot does.
	public Vector3 direction;
	public float rate; // MovementSpd

	// Use this for initialization
	void Start () {
		startLoc = transform.position;	//Used to derive the shots distance travelled.
	}
	
	// Update is called once per frame
	void Update () {

		// Moves by direction * rate every frame, so speed depends on frame rate.
		transform.Translate (direction * rate, Space.World);
		if (name.Contains("Boomer"))
		{
			transform.Rotate(0,20,0);
		}
	  // Shots are removed after travelling more than 8 units from where they started.
	  if(Vector3.Distance(startLoc, transform.position) > 8)
		{
      removeBullet();
		}
	}
	
	void OnTriggerEnter (Collider c){
		if (c.tag == "Enemy" || c.tag == "Solid" || c.tag == "Player"){
			// Shots ignore colliders sharing their own tag and other bullets.
			if(c.tag != tag && !c.name.Contains("Bullet"))
			{
        removeBullet();
			}
		}	
	}
  private void removeBullet()
  {
    // Destroys the root object so any parent holding the shot goes too.
    Destroy(transform.root.gameObject);
  }
}
