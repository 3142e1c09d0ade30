/*
 * Blinks the title renderer every half second until Space is pressed. It then makes sure a
 * GameState object exists, plays the stage-entry sound, flickers the renderer once per frame and
 * loads LevelSelect.
 */
using UnityEngine;
using System.Collections;

public class MainBlink : MonoBehaviour {

	public bool selected = false;
	IEnumerator blink()
	{
		while( !selected)
		{
			renderer.enabled = !renderer.enabled;
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	IEnumerator select()
	{
		
		// GameState is spawned only when no GameState-tagged object exists, because that object
		// survives scene loads and coming back here would otherwise add a second one.
		if(!GameObject.FindGameObjectWithTag("GameState"))
		{
			GameObject gs =  Instantiate( Resources.Load("GameState") as GameObject, transform.position, Quaternion.identity) as GameObject;
			gs.name = "GameState";
		}
		
		GameObject.FindGameObjectWithTag("MainCamera").audio.PlayOneShot( Resources.Load("Sounds/megaman_enterstage") as AudioClip);

		for(int i = 0; i<50;i++)
		{
			renderer.enabled = !renderer.enabled;
			yield return new WaitForEndOfFrame();
		}
		renderer.enabled = true;
		
		Application.LoadLevel("LevelSelect");
	}
	
	// Use this for initialization
	void Start () {
		StartCoroutine("blink");
	}
	
	// Update is called once per frame
	void Update () {
	
		if( Input.GetKeyDown(KeyCode.Space) && !selected)
		{
			StartCoroutine("select");
			selected = true;
			
		}
	}
}
