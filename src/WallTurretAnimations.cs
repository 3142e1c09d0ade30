/*
 * Sets the renderer's vertical texture offset from the Enemy's isMoving flag. While moving, it
 * steps through 0.4, 0.2 and 0.0 at 0.15-second intervals and holds the last. Once movement stops,
 * it shows 0.6, then 0.8 after 0.3 seconds.
 */
using UnityEngine;

public class WallTurretAnimations : MonoBehaviour {
    private const float idle = 0.8f;
    private const float slow = 0.6f;
    private const float move1 = 0.4f;
    private const float move2 = 0.2f;
    private const float move3 = 0.0f;
    public float currTime = 0.0f;
    public float newTime = 0.0f;
    public const float accelAnimLength = 0.15f;
    public const float decelAnimLength = 0.3f;
    public bool isMoving = false;
    public int currFrame = 1;
    void Start () 
		{
	  renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, idle));
		}
	
	void Update () 
		{
		
		isMoving = GetComponent<Enemy>().isMoving;
	  currTime += Time.deltaTime;
		if(isMoving)
		{
	  // When moving, frames 1 to 3 show move1, then move2 after 0.15 seconds, then move3
	  // 0.15 seconds later.
	  if(currFrame == 1)
		{
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, move1));
	  currTime = 0;
	  currFrame = 2;
	  }
	  if(currFrame == 2 && currTime >= accelAnimLength)
		{
	  renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, move2));
	  currFrame = 3;
	  currTime = 0;
	  }
	  if(currFrame == 3 && currTime >= accelAnimLength)
		{
	  renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, move3));
	  currFrame = 4;
	  currTime = 0;
	  }
		}else
		{
	  // Only frame 4, the end of the moving sequence, triggers the slow offset. Stopping earlier
	  // leaves currFrame at 2 or 3, so moving again resumes from there.
	  if(currFrame == 4)
		{
	  renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, slow));
	  currFrame = 1;
	  currTime = 0;
	  }
	  // currTime keeps growing while stopped, so after 0.3 seconds the idle offset is set again on
	  // every frame.
	  if(currTime >= decelAnimLength)
		{
	  renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, idle));
		}
		}
	}
}
