/*
 * Chooses Mega Man's sprite each frame by setting the main texture's horizontal offset to one of
 * eighteen positions spaced 5/90 apart. When a MegaManController is on the same object it supplies
 * the state flags first; otherwise other scripts set them, as MegaCursor does with shooting.
 * Ladder, airborne, sliding, running and standing are tested in that order, and the first that
 * holds wins. Run and climb cycles step currFrame on timers kept in currTime, and standing flashes
 * an idle frame after standAnimLength seconds.
 */
using UnityEngine;

public class MegaManAnimations : MonoBehaviour {
	
	public bool running = false;
	public bool sliding = false;
	public bool grounded = false;
	public bool shooting = false;
	public bool climbing = false;
	public bool jumping = false;
	public bool onLadder = false;
	
	/// <summary>
	/// Run cycle uses frames 1 to 4, where 1 means the cycle has to restart; climbing uses frames
	/// 1 to 3 and starts over from a run's frame 4.
	/// </summary>
	public int currFrame = 1;

	/// <summary>
	/// Stand at 0 and shootClimb at 85/90 bound the range, so every offset stays within one sheet
	/// width.
	/// </summary>
	private const float stand = 0f;
	private const float idle = (5f/90f);
	private const float run1 = (10f/90f);
	private const float run2 = (15f/90f);
	private const float run3 = (20f/90f);
	private const float run4 = (25f/90f);
	private const float slide = (30f/90f);
	private const float jump = (35f/90f);
	private const float climbR = (40f/90f);
	private const float climbL = (45f/90f);
	private const float climbOver = (50f/90f);
	private const float fall = (55f/90f);
	private const float shoot = (60f/90f);
	private const float shootRun1 = (65f/90f);
	private const float shootRun2 = (70f/90f);
	private const float shootRun3 = (75f/90f);
	private const float shootJump = (80f/90f);
	private const float shootClimb = (85f/90f);
	/// <summary>
	/// Durations in seconds that are checked against currTime; the run, stand, idle and climb
	/// lengths are read below.
	/// </summary>
	public const float runAnimLength = 0.09f;
	public const float standAnimLength = 1.5f;
	public const float idleAnimLength = 0.1f;
	public const float slideAnimLength = 0.3f;
	public const float climbAnimLength = 0.3f;

	/// <summary>
	/// currTime is the time since the current frame was shown; newTime marks when the idle frame
	/// began.
	/// </summary>
	public float currTime = 0f;
	public float newTime = 0f;
	
	public int facing = 1;

	// Use this for initialization
	void Start () {
		renderer.material.SetTextureOffset("_MainTex",new Vector2(stand,0f));
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(GetComponent<MegaManController>())
		{
			facing = GetComponent<MegaManController>().facing;
			grounded = GetComponent<MegaManController>().isGrounded;
			running = GetComponent<MegaManController>().isRunning;
			sliding = GetComponent<MegaManController>().isSliding;
			shooting = GetComponent<MegaManController>().isShooting;
			climbing = GetComponent<MegaManController>().isClimbing;
			onLadder = GetComponent<MegaManController>().isAttachedToLadder;
			jumping = GetComponent<MegaManController>().isJumping;		
		}


		// Every branch sees the increased currTime, and each branch that advances a frame resets
		// it, so it measures time on the current frame.
		currTime+=Time.deltaTime;

		if( Input.GetButton("Jump") && Input.GetAxis("Vertical") < 0 && !sliding)
		{
		}
		
		if( onLadder)
		{
			if(shooting)
			{
				renderer.material.SetTextureOffset("_MainTex",new Vector2(shootClimb,0f));
			}
			else if(climbing)
			{
				// Frame 1, or a run's frame 4, shows climbL once, then frames 2 and 3 alternate every
				// climbAnimLength seconds.
				if(currFrame==1 || currFrame==4)
				{
					renderer.material.SetTextureOffset("_MainTex",new Vector2(climbL,0f));
					currFrame = 2;
					currTime = 0f;
				}
				else if(currFrame == 2 && currTime >= climbAnimLength)
				{
					renderer.material.SetTextureOffset("_MainTex",new Vector2(climbR,0f));
					currFrame = 3;
					currTime = 0f;
				}
				else if(currFrame == 3 && currTime >= climbAnimLength)
				{
					renderer.material.SetTextureOffset("_MainTex",new Vector2(climbL,0f));
					currFrame = 2;
					currTime = 0f;
				}
				
			}
			else if(facing >= 0)
			{
				// On a ladder without climbing, a facing of zero or more shows climbR and a
				// negative facing shows climbL.
				renderer.material.SetTextureOffset("_MainTex",new Vector2(climbR,0f));
			}
			else
			{
				renderer.material.SetTextureOffset("_MainTex",new Vector2(climbL,0f));
			}
		}
		else if(!grounded)		
		{
			if(shooting)
			{
				renderer.material.SetTextureOffset("_MainTex",new Vector2(shootJump,0f));
			}
			else
			{
				renderer.material.SetTextureOffset("_MainTex",new Vector2(jump,0f));
				newTime = currTime;
			}	
		}
		else if(sliding)
		{
			renderer.material.SetTextureOffset("_MainTex",new Vector2(slide,0f));
		}
		else if(running)
		{
			if(currFrame == 1)
		    {
				if(shooting)
				{
					renderer.material.SetTextureOffset("_MainTex",new Vector2(shootRun1,0f));
				}
				else
		            renderer.material.SetTextureOffset("_MainTex",new Vector2(run1,0f));
		        // The first run frame is timed from this frame's delta rather than from zero.
		        currTime = Time.deltaTime;
		        currFrame = 2;
		    }
		
		    // These checks are separate ifs, so a frame lasting 0.09 s or more can advance two
		    // steps at once.
		    if(currFrame == 2 && currTime >= runAnimLength)
		    {
				if(shooting)
				{
		           renderer.material.SetTextureOffset("_MainTex",new Vector2(shootRun2,0f));
				}
				else
		           renderer.material.SetTextureOffset("_MainTex",new Vector2(run2,0f));
		        currFrame = 3;
		        currTime = 0f;
		    }
		
		    if(currFrame == 3 && currTime >= runAnimLength)
		    {
				if(shooting)
				{
		           renderer.material.SetTextureOffset("_MainTex",new Vector2(shootRun3,0f));
				}
				else
		           renderer.material.SetTextureOffset("_MainTex",new Vector2(run3,0f));
		        currFrame = 4;
		        currTime = 0f;
		    }
		
		    // Frame 4 shows run4 and returns to 2, so steady running loops run2, run3, run4, each
		    // held 0.09 s, about 0.27 s per loop.
		    if(currFrame == 4 && currTime >= runAnimLength)
		    {
				if(shooting)
				{
		           renderer.material.SetTextureOffset("_MainTex",new Vector2(shootRun1,0f));
				}
				else
		           renderer.material.SetTextureOffset("_MainTex",new Vector2(run4,0f));
		        currFrame = 2;
		        currTime = 0f;
		    }
		    
		}
		else
		{
		    renderer.material.SetTextureOffset("_MainTex",new Vector2(stand,0));
		    // Resetting currFrame while standing makes the next run start at run1 and the next
		    // climb start at climbL.
		    currFrame = 1;
		
			if(shooting)
			{
				renderer.material.SetTextureOffset("_MainTex",new Vector2(shoot,0f));
			}
			else if(currTime >= standAnimLength)
			{
				// Example: at currTime 1.5, newTime becomes 1.5 and idle shows until currTime
				// passes 1.6; then both reset and stand shows for another 1.5 s.
				if(newTime == 0f)
				{
					newTime = currTime;
				}
		            renderer.material.SetTextureOffset("_MainTex",new Vector2(idle,0));
				if(newTime+idleAnimLength < currTime)
 					{
						newTime = 0f;
						currTime = 0f;
					}
			}
		}
	}
}
