/*
 * Animates the renderer's material by stepping the main texture's horizontal offset through 0.0,
 * 0.2, 0.4 and 0.6 and back to 0.0, switching every 0.15 seconds. currFrame holds the next step
 * and currTime the time since the last switch, both carried between Update calls.
 */
using UnityEngine;

public class SineFallerAnimations : MonoBehaviour {
    private const float idle1 = 0.0f;
    private const float idle2 = 0.2f;
    private const float idle3 = 0.4f;
    private const float idle4 = 0.6f;
    private const float idle5 = 0.8f;
    public float currTime = 0.0f;
    public float newTime = 0.0f;
    public int currFrame = 1;
    public const float idleAnimLength = 0.15f;

    void Start () 
	{
	renderer.material.SetTextureOffset("_MainTex", new Vector2(idle1, 0.0f));
	}
	
	void Update () 
	{
	currTime += Time.deltaTime;

	if(currFrame == 1)
  {
  renderer.material.SetTextureOffset("_MainTex", new Vector2(idle1, 0.0f));
  currTime = 0;
  currFrame = 2;
  }
  if(currFrame == 2 && currTime >= idleAnimLength)
  {
  renderer.material.SetTextureOffset("_MainTex", new Vector2(idle2, 0.0f));
  currFrame = 3;
  currTime = 0;
  }
  if(currFrame == 3 && currTime >= idleAnimLength)
  {
  renderer.material.SetTextureOffset("_MainTex", new Vector2(idle3, 0.0f));
  currFrame = 4;
  currTime = 0;
  }
  if(currFrame == 4 && currTime >= idleAnimLength)
  {
  renderer.material.SetTextureOffset("_MainTex", new Vector2(idle4, 0.0f));
  currFrame = 5;
  currTime = 0;
  }
  if(currFrame == 5 && currTime >= idleAnimLength)
  {
  // Going back to frame 1 makes the next Update set offset 0.0 again and restart the timer, so 0.0
  // stays on screen for one frame longer than the other offsets.
  renderer.material.SetTextureOffset("_MainTex", new Vector2(idle1, 0.0f));
  currFrame = 1;
  currTime = 0;
  }

	}
}
