/*
 * Walks the enemy along its local x by speed units per frame in the direction of Enemy.facing, but
 * only while canMove allows. It reverses facing once the enemy is distance units or more from its
 * start. isMoving is true only when the enemy actually moves.
 */
using UnityEngine;

public class EnemyMoveHorizontal : MonoBehaviour {
	
	Vector3 startPos;
	public float speed = 0;
	public float distance;
	int dir;

	// Use this for initialization
	void Start () {
		startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		dir = GetComponent<Enemy>().facing;
		if(gameObject.GetComponent<Enemy>().canMove)	
		{
			transform.Translate(dir*speed,0,0, Space.Self);
			if((dir*speed) != 0)	GetComponent<Enemy>().isMoving = true;
			else					GetComponent<Enemy>().isMoving = false;		//Stationary object
		}
		else 
		{	GetComponent<Enemy>().isMoving = false;
		}
		if(Vector3.Distance(transform.position, startPos) >= distance)
		{GetComponent<Enemy>().facing = -dir;}
		
	}
}
