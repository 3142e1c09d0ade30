/*
 * Moves a menu cursor among three fixed positions with the arrow keys, wrapping at both ends. On
 * Space it acts on the chosen entry: the first loads LevelSelect, the third quits and the second
 * does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class MegaCursor : MonoBehaviour {
	
	private List<Vector2> myList = new List<Vector2>(); 
	private int index = 0;

	// Use this for initialization
	void Start () {
		myList.Add( new Vector2( -12f,3f));
		myList.Add( new Vector2(-12f,-1.4f));
		myList.Add( new Vector2(-12f,-6.5f));

		// The cursor keeps its own z, so only x and y come from the list.
		transform.position = new Vector3(myList[index].x,myList[index].y,transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {	


		if(Input.GetKeyDown(KeyCode.DownArrow))
		{
			index++;
			
			if( index >= myList.Count)
			{
				index = 0;
			}
			transform.position = new Vector3(myList[index].x,myList[index].y,transform.position.z);
		}

		if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			index--;
			
			if( index < 0)
			{
				index = myList.Count-1;
			}
			transform.position = new Vector3(myList[index].x,myList[index].y,transform.position.z);
		}

		if(Input.GetKeyDown(KeyCode.Space))
		{
			// The MegaManAnimations shooting flag stays set while Space is held, and the key-up
			// check clears it.
			GetComponent<MegaManAnimations>().shooting = true;
			switch(index)
			{
			   case 0:
			   GetComponent<MegaManAnimations>().shooting = true;
					Application.LoadLevel("LevelSelect");
			   break;
			   
			   case 1:
			   break;
			   
			   case 2:
			       Application.Quit();
			   break;
			}
		}
		
		if(Input.GetKeyUp(KeyCode.Space))
		{
			GetComponent<MegaManAnimations>().shooting = false;
		}
	    
	}
}
