/*
 * Plays a four-frame idle loop by moving the material's texture offset to 0, 0.25, 0.5 and 0.75 of
 * the sheet width. currFrame names the next frame to show, and currTime counts how long the
 * current frame has been up.
 */
using UnityEngine;

public class MegaTortoiseAnimations : MonoBehaviour {
    
	// idle 
	// 0/8, 2/8, 4/8, 6/8
	private const float idle1 = 0.0f * 0.125f;
	private const float idle2 = 2.0f * 0.125f;
	private const float idle3 = 4.0f * 0.125f;
	private const float idle4 = 6.0f * 0.125f;
	public const float idleAnimLength = 0.15f;
	
	public float currTime = 0.0f;
	public float newTime = 0.0f;
	public int currFrame = 1;
	
	// Use this for initialization
	void Start () {
		renderer.material.SetTextureOffset("_MainTex", new Vector2(idle1, 0f));
	}
	
	// Update is called once per frame
  void Update () {
    currTime += Time.deltaTime;
    // Frame 1 has no wait. Idle1, idle2 and idle3 each stay for idleAnimLength (0.15 s), but idle4
    // gives way to idle1 on the very next Update.
    if (currFrame == 1) {
      renderer.material.SetTextureOffset("_MainTex", new Vector2(idle1, 0f));
      currTime = 0.0f;
      currFrame = 2;
      
    } if (currFrame == 2 && currTime >= idleAnimLength) {
      renderer.material.SetTextureOffset("_MainTex", new Vector2(idle2, 0f));
      currFrame = 3;
      currTime = 0.0f;
      
    } if (currFrame == 3 && currTime >= idleAnimLength) {
      renderer.material.SetTextureOffset("_MainTex", new Vector2(idle3, 0f));
      currFrame = 4;
      currTime = 0.0f;
      
    } if (currFrame == 4 && currTime >= idleAnimLength) {
      renderer.material.SetTextureOffset("_MainTex", new Vector2(idle4, 0f));
      currFrame = 1;
      currTime = 0.0f;
    }

	}
}
