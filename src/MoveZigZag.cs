using UnityEngine;

/// <summary>
/// Moves an Enemy back and forth around its start point. Each axis steps by speed every Update and
/// reverses once its distance from the start reaches hDistance or vDistance. Vertical motion starts
/// downward when vDistance is non-zero.
/// </summary>
public class MoveZigZag : MonoBehaviour {

	private Vector3 startPos;
	public float speed;
	public float vDistance;
	public float hDistance;
	
	private int hDir;	
	private int vDir;	
	
	// Use this for initialization
	void Start () {
		startPos = transform.position;
		vDir = vDistance != 0 ? -1 : 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (hDistance > 0) {
			// Enemy.facing holds the horizontal direction; each reversal writes back to it, so it
			// lasts between frames.
			hDir = GetComponent<Enemy>().facing;
		}
		// While Enemy.canMove is false the enemy stays still and isMoving is reported false.
		if (gameObject.GetComponent<Enemy>().canMove) {
            transform.Translate(hDir * speed, vDir * speed, 0.0f);	
            if (hDir * speed != 0.0f || vDir * speed != 0.0f) {
    			GetComponent<Enemy>().isMoving = true;
            } else {
                GetComponent<Enemy>().isMoving = false;
            }
		} else {
			GetComponent<Enemy>().isMoving = false;
		}
		
		if (Mathf.Abs(transform.position.x - startPos.x) >= hDistance) {
			hDir *= -1;
			if (hDistance > 0) {
				GetComponent<Enemy>().facing = hDir;
			}
		}
		if (Mathf.Abs(transform.position.y - startPos.y) >= vDistance) {
			vDir *= -1;
		}
	}
}
