/*
 * Fires enemy shots and sets the Enemy facing and canMove flags. Enemies with targetMega aim
 * straight at MegaMan when within atkDistance and stop to shoot. Other enemies raycast along
 * direction, mirrored toward MegaMan's side, and fire only when the ray hits the player. Shots
 * spawn at shootOffset mirrored to that side, at most once per timer seconds, and none fire while
 * canShoot is false.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour {
	public bool targetMega = false;
	public float rate;
	public float atkDistance;		//Inner limit, set by distance between enemy and MegaMan
	public float timer;
	public float lastShot;
	public Vector3 direction = new Vector3(0,0,0);
	public Vector3 shootOffset = new Vector3(0,0,0);
	
	RaycastHit rayHit;

	// Use this for initialization
	void Start () {
		lastShot = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		bool patrolling = false;
		if(GameObject.Find("MegaMan") == null)		return;

		Vector3 megaPosition = GameObject.Find("MegaMan").transform.position;
		
		// Non-targeting enemies always take this branch; the else below only frees targeting
		// enemies to move once the player is out of range.
		if(Vector3.Distance(gameObject.transform.position, megaPosition) < atkDistance || !targetMega)
		{	

			Vector3 dir;
			Vector3 newVector = megaPosition - transform.position;
			Vector3 normVector = newVector.normalized;
			int right = (normVector.x >= 0) ? 1 : -1;		//Left = -1, Right = 1 
			
			Vector3 scale = new Vector3(right,0,0);		//Scales enemy shot offset.
			Vector3 shotScaledOffset = scaleShot(shootOffset, scale);
			Vector3 calculatedPointToShootFrom = transform.position + shotScaledOffset;
			
			if(targetMega)
			{
				dir = megaPosition - calculatedPointToShootFrom;
				GetComponent<Enemy>().facing = right;
				GetComponent<Enemy>().canMove = false;
			}
			else
			{	
				if(Physics.Raycast(transform.position,right*direction,out rayHit,atkDistance) && rayHit.transform.gameObject.tag == "Player")
				{
					
					patrolling = true;
					dir = new Vector3(right*direction.x,direction.y,direction.z);
					GetComponent<Enemy>().facing = right;
					GetComponent<Enemy>().canMove = false;
				}
				else
				{
					dir = new Vector3(0,0,0);
					GetComponent<Enemy>().canMove = true;
				}
			}
			// Normalizing a zero dir leaves it zero; that path never fires, since patrolling stays
			// false.
			dir.Normalize();
			
			if(! GetComponent<Enemy>().canShoot)	return;
			
		if(Time.time - lastShot >= timer)			//constraining the arbitrary rate projection
		{
			if(patrolling || targetMega)
			{
				GameObject shot = (GameObject) Resources.Load("Bullet");
				if(name == "Boomer")	shot = (GameObject) Resources.Load("BoomerBullet");
				GameObject projection = Instantiate(shot, calculatedPointToShootFrom, transform.rotation) as GameObject;
				
				//Sets the enemy's shot to have the tag of the enemy that fired it
				foreach(Transform child in projection.transform) {
					child.tag = gameObject.tag;
				}
				// Every enemy shot deals 1 and flies along dir at this enemy's rate.
				projection.transform.GetChild(0).GetComponent<PlayerShot>().damage = 1;
				projection.transform.GetChild(0).GetComponent<PlayerShot>().direction = dir;
				projection.transform.GetChild(0).GetComponent<PlayerShot>().rate = rate;
					lastShot = Time.time;	//enemy has shot, so refresh the time
				}
			}
			}
		else
			
		{
			gameObject.GetComponent<Enemy>().canMove = true;
		}
	}
	
	/// <summary>
	/// Multiplies component by component, keeping v1's component where v2's is 0; e.g. offset (0.5,
	/// 0.2, 0) with scale (-1, 0, 0) gives (-0.5, 0.2, 0).
	/// </summary>
	Vector3 scaleShot(Vector3 v1, Vector3 v2)
	{
		Vector3 returnValue = new Vector3();
		returnValue.x = (v2.x != 0) ? v1.x * v2.x : v1.x;
		returnValue.y = (v2.y != 0) ? v1.y * v2.y : v1.y;
		returnValue.z = (v2.z != 0) ? v1.z * v2.z : v1.z;
		
		return returnValue;
		
	}
}
