/*
 * Greys a level tile under the mouse and turns it white when the mouse leaves. Clicking a tile
 * whose name contains Boomer plays the stage-entry sound, flashes the tile, then loads the
 * boomer_kuwanger scene.
 */
using UnityEngine;
using System.Collections;

public class LevelSelect : MonoBehaviour {
	
	Vector2 mPos;
	bool hovering;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void  Update () {
		print(Input.mousePosition);
		mPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
	}
	
	IEnumerator Selected()
	{
		
		GameObject.FindGameObjectWithTag("MainCamera").audio.PlayOneShot( Resources.Load("Sounds/megaman_enterstage") as AudioClip);
		
		// Even i shows green and odd i shows white, so the twenty-frame flash ends on white before
		// the final green.
		for(int i = 0; i<20;i++)
		{
			if(i%2==0)
				renderer.material.SetColor("_Color",Color.green);
			else
				renderer.material.SetColor("_Color",Color.white);
			
			yield return new WaitForEndOfFrame();
		}
		renderer.material.SetColor("_Color",Color.green);
		Application.LoadLevel("boomer_kuwanger");
	}
	
	
	void OnMouseDown()
	{
		if( name.Contains("Boomer"))
		{
			StartCoroutine("Selected");
		}
	
	}
	
	void OnMouseEnter()
	{
		renderer.material.SetColor("_Color",Color.grey);
	}
	
	void OnMouseExit()
	{
		renderer.material.SetColor("_Color",Color.white);
	}

	
	void OnGUI()
	{
	}
}
