/*
 * When the player enters this trigger, waits two seconds, restores normal time scale, then removes
 * the trigger.
 */
using UnityEngine;
using System.Collections;

public class AtBoss : MonoBehaviour {
	
	void OnTriggerEnter(Collider c)
	{
		if(c.tag == "Player")
		{
			StartCoroutine("EnterLair");
		}
	}
	
	IEnumerator EnterLair()
	{
		yield return new WaitForSeconds(2);
		Time.timeScale = 1;
		Destroy(gameObject);
	}
	
}
