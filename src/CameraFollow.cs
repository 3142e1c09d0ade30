/*
 * Snaps the camera to the Player-tagged target each frame on the axes enabled by the vertical and
 * horizontal flags. SetMode sets these flags from a mode name, and CameraSwitch triggers call it.
 * Start records the starting position and enables both axes.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	//Camera movement booleans
	public float offSet = 1;
	public bool vertical = true;
	public bool horizontal = false;
	
	private string currentMode = string.Empty;

	public void SetMode(string mode) {
		if(mode == currentMode)
		{
			return;
		}

		// An unrecognised mode name leaves both flags as they are.
		switch(mode) {
			case "HorizontalFollow":
				horizontal = true;
				vertical = false;
				break;

			case "VerticalFollow":
				horizontal = false;
				vertical = true;
				break;

			case "FullFollow":
				horizontal = true;
				vertical = true;
				break;
		}
	
	}
	
	
	Vector3 startPosition;
	// Use this for initialization
	
	GameObject target;
	void Start () {
		startPosition = transform.position;
		target = GameObject.FindGameObjectWithTag("Player");
		SetMode("FullFollow");
	}
	
	// Update is called once per frame
	void Update () {
		// Following stops once no object named MegaMan exists, for example after the player is
		// destroyed.
		if(!GameObject.Find("MegaMan"))
		{
			return;
		}
		Vector3 targetPos = target.transform.position;
		if(vertical)
		{
			transform.Translate(0,(targetPos.y-transform.position.y),0,Space.Self);
		}
		
		if(horizontal)
		{
			//Set to new position if it's going rightward (small x)
			if((transform.position.x + (targetPos.x - transform.position.x)) >= startPosition.x)
			{
				// The test above reduces to targetPos.x >= startPosition.x, so the camera never
				// scrolls left of its starting x.
				transform.Translate(targetPos.x-transform.position.x, 0, 0, Space.Self);
			}
		}
		
	}
}
