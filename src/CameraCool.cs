/*
 * Pulls the camera toward the target on one axis, at 0.05 units per frame, only while no camera
 * renders the target. The vertical flag picks y, otherwise x is used. The target starts as the
 * Player-tagged object and can be swapped with ChangeTarget.
 */
using UnityEngine;

public class CameraCool : MonoBehaviour {
	
	public bool vertical = true;
	public Vector3 lastPosition;
	GameObject target;
	
	
	void Start () {
		target = GameObject.FindGameObjectWithTag("Player");
	}
	
	public void ChangeTarget(GameObject newTarget)
	{
		target = newTarget;
	}
	
	void OnGUI () {
		// Debug output; fails if there is no MegaMan.
		GUILayout.Label("Megaman isVisible : " + GameObject.Find("MegaMan").renderer.isVisible);
		GUILayout.Label("Target isVisible : " + target.renderer.isVisible);
	}
	
	void Update ()
	{
		
		Vector3 targetPos = target.transform.position;
		
		if(!target.renderer.isVisible)
		{
			if(vertical)
			{
				transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, targetPos.y,transform.position.z), 0.05f);
			}
			else
			{
				transform.position = Vector3.MoveTowards(transform.position, new Vector3(targetPos.x, transform.position.y,transform.position.z), 0.05f);
			}
		}
	}
}
