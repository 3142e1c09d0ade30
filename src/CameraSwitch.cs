/*
 * Acts as a trigger volume that switches the main camera's CameraFollow mode when the player
 * enters. Both flags give FullFollow, one flag gives that axis, and no flag changes nothing.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour {
	public bool horizontal = false;
	public bool vertical = false;
	
	void OnTriggerEnter(Collider c)
	{
		if(c.gameObject.tag == "Player")
		{
			if(horizontal && vertical)		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().SetMode("FullFollow");
			else if(horizontal)		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().SetMode("HorizontalFollow");
			else if(vertical)		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().SetMode("VerticalFollow");
		}
	}
}
