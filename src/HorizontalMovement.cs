using UnityEngine;

public class HorizontalMovement : MonoBehaviour {
  private Vector3 startPos;
  private Vector3 endPos = new Vector3(4, 0, 0);
  private float speed = 0.1f;
	// Use this for initialization
	void Start () {
	  startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	  transform.Translate(speed, 0, 0);
	  // Reverses at 4 units each side of the start, so it patrols an 8-unit range.
	  if(transform.position.x >= startPos.x + endPos.x || transform.position.x <= startPos.x - endPos.x)
		{
	    speed = -speed;
		}
	}
}
