/*
 * Each frame, moves the object vertically by facing times speed while its Enemy allows movement,
 * reports isMoving back to that Enemy, and reverses facing at distance from the start.
 */
using UnityEngine;

public class VerticalMovement : MonoBehaviour {
  private Vector3 startPos;
  public float speed;
  public float distance;
  private int dir;
	// Use this for initialization
	void Start () {
	  startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {

	  dir = GetComponent<Enemy>().facing;
	  if(gameObject.GetComponent<Enemy>().canMove)
		{
	  transform.Translate(0,(dir * speed), 0, Space.World);
		 if (dir * speed != 0)
     {
         GetComponent<Enemy>().isMoving = true;
     }
     else
     {
         GetComponent<Enemy>().isMoving = false;
     }

		}else
		{
		
			GetComponent<Enemy>().isMoving = false;
		}
	  // Distance is measured from startPos in any direction, so the turn happens at the same range
	  // above and below the start.
	  if(Vector3.Distance(transform.position, startPos) >= distance)
		{
	  GetComponent<Enemy>().facing = -dir;
		}
	}
}
