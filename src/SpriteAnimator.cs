/*
 * Swaps a MeshRenderer's main texture through a list of textures, one every rate seconds, by a
 * coroutine that starts itself again with the next index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpriteAnimator : MonoBehaviour {
	public SpriteAnimator () {}
	
	public void SetTexture (Texture2D texture) {
	  try{
  		if (this.GetComponent <MeshRenderer>().material.mainTexture != texture) {
	  		this.GetComponent <MeshRenderer>().material.mainTexture = texture;
		  }
	  }
	  catch{}
	}
	
	public IEnumerator Animate (List <Texture2D> anim, float rate, int index) {
	  // Once index passes the last element it wraps to 0, so the animation loops from the first
	  // texture.
	  if (index >= anim.Count) {
	  	index = 0;
	  	StopCoroutine ("Animate");
	  }
	  
	  try {
  	  SetTexture (anim [index]);
  	}
  	catch{}
    
    yield return new WaitForSeconds (rate);
    
	  StartCoroutine (Animate (anim, rate, index + 1));
	}
}
