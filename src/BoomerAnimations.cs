/*
 * Animates the boss sprite by shifting the material's main texture offset along x, each offset
 * selecting one frame. Every Update copies the state flags from BoomerAI, then picks a branch in
 * the order dash, teleport, throw, grab, else idle. Multi-frame animations advance through small
 * frame counters timed by the shared currTime, which resets at each frame change. The counters
 * return to 0 only in the idle branch, so an animation restarts from its first frame only after
 * the boss has gone idle.
 */
using UnityEngine;

public class BoomerAnimations : MonoBehaviour {

	// Use this for initialization
	void Start () {
		dashing = false;
		teleporting = false;
		throwing = false;
		hurting = false;
		grabbing = false;
		// The intro frame shows only until the first Update writes another frame.
		renderer.material.SetTextureOffset("_MainTex", new Vector2(introtexture, 0));
	}
	public int facing = 1;
	public int currFrame=1;
	public bool dashing, teleporting, throwing, hurting, grabbing;
	public float currTime, newTime;
	private bool flag = false;

	/// <summary>
	/// Consecutive offsets step by 1/13 (about 0.0769), one frame apart.
	/// </summary>
	const float hurt = 0f;
	const float tele = 0.07692308f;
	const float throw3 = 0.15384616f;
	const float throw2 = 0.23076923f;
	const float throw1 = 0.30769232f;
	const float dash2 = 0.3846154f;
	const float dash1 = 0.46153846f;
	const float grab3 = 0.53846157f;
	const float grab2 = 0.61538464f;
	const float grab1 = 0.6923077f;
	const float introtexture = 0.7692308f;
	const float idle2 = 0.84615386f;
	const float idle1 = 0.9230769f;

	/// <summary>
	/// Seconds each frame is held before the next one is shown.
	/// </summary>
	public const float throw1AnimLength = 0.3f;
	public const float throw2AnimLength = 0.7f;
	public const float grab1AnimLength = 0.7f;
	public const float grab2AnimLength = 0.3f;
	public const float idleAnimLength = 0.5f;
	public const float dashAnimLength = 0.75f;

	private int throwFrame = 0;
	private int grabFrame = 0;
	private int dashFrame = 0;
	
	
	// Update is called once per frame
	void Update () {
		facing = GetComponent<Enemy>().facing;
		dashing = GetComponent<BoomerAI>().isDashing;
		teleporting = GetComponent<BoomerAI>().isTeleporting;
		throwing = GetComponent<BoomerAI>().isThrowing;
		hurting = GetComponent<BoomerAI>().isDamaged;
		grabbing = GetComponent<BoomerAI>().isGrabbing;
		
		currTime += Time.deltaTime;
		
		// The hurt frame is written first, so an action branch below overwrites it in the same
		// frame. With no action running, the idle branch writes only when its timer fires, so the
		// hurt frame holds until then.
		if(hurting)
		{
			renderer.material.SetTextureOffset("_MainTex", new Vector2(hurt,0));
		}
		if(dashing)
		{
			// dash1 shows at once and dash2 after 0.75 s; dashFrame stays 1, so dash2 is rewritten
			// every frame after that.
			if(dashFrame == 0)
			{
				renderer.material.SetTextureOffset("_MainTex", new Vector2(dash1,0));
				dashFrame = 1;
				currTime = 0;
			}
			else if(dashFrame == 1 && currTime >= dashAnimLength)
                {renderer.material.SetTextureOffset("_MainTex", new Vector2(dash2,0));}
			
		}
		else if(teleporting)
		{
			renderer.material.SetTextureOffset("_MainTex", new Vector2(tele,0));
		}
		else if(throwing)
		{
			// throw1 holds 0.3 s, then throw2 holds 0.7 s, then throw3 stays until throwing ends.
			if(throwFrame == 0)
			{
				renderer.material.SetTextureOffset("_MainTex", new Vector2(throw1,0));
				currTime = 0;
				throwFrame = 1;
			}
			else if(throwFrame == 1 && currTime >= throw1AnimLength)
			{
				renderer.material.SetTextureOffset("_MainTex", new Vector2(throw2,0));
				currTime = 0;
				throwFrame = 2;
			}
			else if(throwFrame == 2 && currTime >= throw2AnimLength)
			{
				renderer.material.SetTextureOffset("_MainTex", new Vector2(throw3,0));
			}
		}
		else if(grabbing)
		{
			// grab1 holds 0.7 s, then grab2 holds 0.3 s, then grab3 stays until grabbing ends.
			if(grabFrame == 0)
			{
				renderer.material.SetTextureOffset("_MainTex", new Vector2(grab1,0));
				currTime = 0;
				grabFrame = 1;
			}
			else if(grabFrame == 1 && currTime >= grab1AnimLength)
			{
				renderer.material.SetTextureOffset("_MainTex", new Vector2(grab2,0));
				currTime = 0;
				grabFrame = 2;
			}
			else if(grabFrame == 2 && currTime >= grab2AnimLength)
			{
				renderer.material.SetTextureOffset("_MainTex", new Vector2(grab3,0));
			}
		}
		else
		{
			throwFrame = 0;
			grabFrame = 0;
			dashFrame=0;
			// currFrame is 1 only at start; afterwards it alternates between 3 and 2. That gives
			// idle1 at once, idle1 again after 0.5 s, then idle2 and idle1 in turn every 0.5 s.
			if(currFrame == 1)
			{
				renderer.material.SetTextureOffset("_MainTex", new Vector2(idle1,0));
				currFrame = 3;
				currTime = 0;
			}
			else if(currFrame == 2 && currTime >= idleAnimLength)
			{
				renderer.material.SetTextureOffset("_MainTex", new Vector2(idle2,0));
				currFrame = 3;
				currTime = 0;
			}
			else if(currFrame == 3 && currTime >= idleAnimLength)
			{
				renderer.material.SetTextureOffset("_MainTex", new Vector2(idle1,0));
				currFrame = 2;
				currTime = 0;
			}
		}
	}
}
