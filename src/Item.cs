/*
 * Destroys the item ten seconds after Start unless a collision with a Player-tagged object stops
 * that timer first.
 */
using UnityEngine;
using System.Collections;

public class Item : MonoBehaviour {

	IEnumerator NotPickedUp()
	{
		yield return new WaitForSeconds(10f);
		Destroy(gameObject);
	}

	void Start () {
		StartCoroutine( "NotPickedUp");
	}
	
	void OnCollisionEnter( Collision c )
	{
		if( c.gameObject.tag == "Player")
		{
			StopCoroutine("NotPickedUp");
		}
	}
}
