/*
 * Moves the enemy back and forth along a direction by patrolDistance, pausing patrolWait seconds
 * at each end. With setPatrol on, the route is picked during play instead: a patrolHelper child is
 * spawned, and clicking its collider sets direction and distance toward the clicked point and
 * restarts the patrol.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyPatrol : MonoBehaviour {
	public float patrolSpeed = 0;
	public float patrolWait = 0;
	public bool setPatrol = false;
	public float patrolDistance = 0;
	public Vector3 patrolDirection = new Vector3();

	List<Vector3> patrolDirections = new List<Vector3>();
	
	Vector3 startPosition;	
	GameObject helper;
	/// <summary>
	/// Each leg starts from the current position and stops within patrolSpeed of its end. Negating
	/// patrolDistance sends the next leg back; e.g. distance 3 along +x gives +3, then -3.
	/// </summary>
	IEnumerator Patrol(Vector3 direction) {
		startPosition = transform.position;
		Vector3 endPosition = startPosition + (direction*patrolDistance);
		while(Vector3.Distance(transform.position, endPosition) >= patrolSpeed)
		{
			transform.position = Vector3.MoveTowards(transform.position, endPosition, patrolSpeed);
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(patrolWait);
		patrolDistance = -patrolDistance;
		StartCoroutine("Patrol",direction);
	}

	// Use this for initialization
	void Start () {
		if(setPatrol)
		{
			helper = Instantiate(Resources.Load("patrolHelper"), transform.position, Quaternion.identity) as GameObject;
			helper.transform.parent = transform;
		}
		else
		{
			StartCoroutine("Patrol",patrolDirection);
		}
	}

	Ray ray = new Ray();

	void OnGUI () {
	}
	
	// Update is called once per frame
	void Update () {
		if(setPatrol)
		{
			ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit rayHit;
			if(helper.collider.Raycast(ray, out rayHit, 1000.0F)) {
				Debug.DrawLine(transform.position, rayHit.point);
				Vector3 newVec = rayHit.point - transform.position;
				float dist = newVec.magnitude; 
				// Dividing by the magnitude gives a unit direction; the distance is kept
				// separately as patrolDistance.
				Vector3 dir = newVec/dist; 
				
				if (Input.GetMouseButtonDown (0)) {  
					patrolDirection = dir;
					patrolDistance = dist;
					patrolDirections.Add(patrolDirection);
					StopCoroutine("Patrol");
					StartCoroutine("Patrol",patrolDirection);
				}
			}
		}
	}
}
