/*
 * Runs the boss's behaviour as chained coroutines. Start finds the Player-tagged object and starts
 * AI, which roughly every second chooses an attack by horizontal distance, runs it to completion
 * and restarts itself. No attack is chosen until Intro has set intro. Each attack sets its is*
 * flag for BoomerAnimations and toggles Enemy's canMove and canShoot flags. Update keeps the boss
 * facing the player except while isTricking marks an attack in progress.
 */
using UnityEngine;
using System.Collections;

public class BoomerAI : MonoBehaviour {
	/// <summary>
	/// Each attack coroutine sets its flag on entry and clears it on exit; BoomerAnimations reads
	/// these flags every frame to pick sprite frames.
	/// </summary>
	public bool isDashing = false;
	public bool isThrowing = false;
	public bool isTeleporting = false;
	public bool isGrabbing = false;
	public bool isDamaged = false;
	public bool isTricking = false;
	/// <summary>
	/// Holds the name of the attack AI is running, or empty between attacks.
	/// </summary>
	public string currentAttack = string.Empty;

	private GameObject mega;
	/// <summary>
	/// Set true only at the end of Intro; until then each AI pass skips attack selection.
	/// </summary>
	public bool intro = false;

	private RaycastHit rayHit;

	IEnumerator BagOfTricks()
	{
		yield return new WaitForSeconds(2);
		isTricking = true;
		// Random.Range with ints excludes the maximum, so this yields 1, 2 or 3.
		int attack = Random.Range(1,4);
		switch(attack)
		{
			case 1:
				yield return StartCoroutine("Dash");
				break;
			case 2:
				yield return StartCoroutine("Throw");
				break;
			case 3:
				yield return StartCoroutine("Teleport");
				break;
		}
		yield return new WaitForEndOfFrame();
		isTricking = false;
		StartCoroutine("BagOfTricks");
	}

	/// <summary>
	/// Teleports four times between x 212.5 and 215.6, half a second apart, then waits another half
	/// second and sets intro.
	/// </summary>
	public IEnumerator Intro()
	{
		float xMax = 215.6f;
		float xMin = 212.5f;
		float tellyRange = 1;
		int numTellies = 4;
		isTeleporting = true;
		float lastTelly = 0;
		for(int i=0; i<numTellies; i++)
		{
			float telly = Random.Range(xMin, xMax);
			// Rerolls until the new spot is at least tellyRange from the last one; lastTelly
			// starts at 0, far below the range, so the first pick always passes.
			while(Mathf.Abs(telly-lastTelly) < tellyRange)
			{
				telly = Random.Range(xMin, xMax);
			}
			
			GameObject.Find("MegaMan").audio.PlayOneShot((AudioClip) Resources.Load("Sounds/boomer_teleport"));
			
			print("TELEPORTING to x = " + telly);
			lastTelly = telly;
			transform.position = new Vector3(telly, transform.position.y, transform.position.z);
			yield return new WaitForSeconds(.5f);
		}
		GameObject.Find("MegaMan").audio.PlayOneShot((AudioClip) Resources.Load("Sounds/boomerNoise"));
		isTeleporting = false;
		yield return new WaitForSeconds(.5f);
		intro = true;
	}


	// Use this for initialization
	void Start () {
		// Update and AI read mega's position with no null check, so a Player-tagged object must
		// exist at Start.
		mega = GameObject.FindGameObjectWithTag("Player");
		StartCoroutine("AI");

	}

	IEnumerator onCollisionEnter(Collision c)
	{
		if(c.gameObject.tag == "bullet")
		{
			print("IN HURTING");
			isDamaged = true;
			GetComponent<Enemy>().canMove = false;
			GetComponent<Enemy>().canShoot = false;

			yield return new WaitForSeconds(1);
			isDamaged = false;
			GetComponent<Enemy>().canMove = true;
			GetComponent<Enemy>().canShoot = true;

		}
		
	}

	void Update()
	{
		if(!isTricking)
		{
			// Mirrors the sprite so the sign of localScale.x points toward the player: negative
			// when the boss is right of the player. Dash moves along this sign. The flip is
			// skipped while isTricking, so an attack keeps its facing.
			if(transform.position.x > mega.transform.position.x)
			{
				if(transform.localScale.x > 0)
				{
					transform.localScale = new Vector3(-(transform.localScale.x), transform.localScale.y, transform.localScale.z);
				}
			}
			else if(transform.localScale.x < 0)
			{
				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			}
		}
	}
	IEnumerator AI()
	{
		// AI restarts itself after each pass, so a decision is made about every second plus the
		// length of the chosen attack.
		yield return new WaitForSeconds(1);
		isTricking = true;
		// Only the horizontal gap counts: e.g. 4 picks Teleport or Throw, 2 picks Dash or Throw, 1
		// picks Grab or nothing.
		float distance = Mathf.Abs(mega.transform.position.x-transform.position.x);
		print("IN AI, " + distance);

		if(intro)
		{
			if(distance > 3)
			{
				// Random.Range(1,3) gives 1 or 2, an even choice.
				switch(Random.Range(1,3))
				{
					case 1:
						currentAttack = "Teleport";
						yield return StartCoroutine("Teleport");
						break;
					case 2:
						currentAttack = "Throw";		
						yield return StartCoroutine("Throw");
						break;
				}
			}
			else if(distance > 1.5f)
			{
				switch(Random.Range(1,3))
				{
					case 1:
						currentAttack = "Dash";		
						yield return StartCoroutine("Dash");
						break;
					case 2:
						currentAttack = "Throw";		
						yield return StartCoroutine("Throw");
						break;
				}
			}
			else
			{
				switch(Random.Range(1,3))
				{
					case 1:
						// Case 1 idles for this pass.
						break;
					case 2:
						currentAttack = "Grab";		
						yield return StartCoroutine("Grab");
						break;
				}
			}
		}
		currentAttack = string.Empty;
		isTricking = false;
		yield return new WaitForEndOfFrame();
		// Restarting by name keeps the loop stoppable with StopAllCoroutines, as Enemy.Win does.
		StartCoroutine("AI");
	}
	
	IEnumerator Grab()
	{
		isGrabbing = true;
		GetComponent<Enemy>().canMove = false;
		GetComponent<Enemy>().canShoot = false;
		print("IN GRABBING");
		yield return new WaitForSeconds(.7f);

		// The shot spawns at z 999 and is then moved onto the player, so it lands where the player
		// stands after the 0.7 s wind-up. Its first child is hidden, so the hit is invisible and
		// carries 5 damage.
		GameObject grab = Instantiate(Resources.Load("Bullet"), new Vector3(0,0,999), transform.rotation) as GameObject;
		grab.transform.GetChild(0).renderer.enabled = false;
		grab.transform.GetChild(0).GetComponent<PlayerShot>().damage = 5;
		grab.transform.position = mega.transform.position;
		yield return new WaitForSeconds(1);
		isGrabbing = false;
		GetComponent<Enemy>().canMove = true;
		GetComponent<Enemy>().canShoot = true;
	}

	IEnumerator Teleport()
	{
		// This range (209.5 to 216.6) is wider than Intro's, and consecutive spots must be at
		// least 2 apart.
		float xMax = 216.6f;
		float xMin = 209.5f;
		float tellyRange = 2;
		
		int numTellies = Random.Range(2,4);
		numTellies = 2;

		isTeleporting = true;
		GetComponent<Enemy>().canMove = false;
		GetComponent<Enemy>().canShoot = false;
		// Pauses half a second before the first jump; each jump then holds for 1.5 s.
		yield return new WaitForSeconds(.5f);
		float lastTelly = 0;
		for(int i=0; i<numTellies; i++)
		{
			float telly = Random.Range(xMin, xMax);
			while(Mathf.Abs(telly-lastTelly) < tellyRange)
			{
				telly = Random.Range(xMin, xMax);
			}
			print("TELEPORTING to x = " + telly);
			GameObject.Find("MegaMan").audio.PlayOneShot((AudioClip) Resources.Load("Sounds/boomer_teleport"));
			lastTelly = telly;
			transform.position = new Vector3(telly, transform.position.y, transform.position.z);
			yield return new WaitForSeconds(1.5f);
		}
		isTeleporting = false;
		GetComponent<Enemy>().canMove = true;
		GetComponent<Enemy>().canShoot = true;

	}

	IEnumerator Throw()
	{
		isThrowing = true;
		GetComponent<Enemy>().canMove = false;
		// canShoot stays true so EnemyShoot, which checks it, can fire during the one-second
		// window.
		GetComponent<Enemy>().canShoot = true;
		print("IN THROWING");
		yield return new WaitForSeconds(.1f);
		// Resetting lastShot makes the first shot wait a full timer interval after enabling,
		// instead of firing at once from an old timestamp.
		GetComponent<EnemyShoot>().lastShot = Time.time;
		GetComponent<EnemyShoot>().enabled = true;
		yield return new WaitForSeconds(1);
		GetComponent<EnemyShoot>().enabled = false;
		isThrowing = false;
		GetComponent<Enemy>().canMove = true;
		GetComponent<Enemy>().canShoot = true;
	}
	
	IEnumerator Dash()
	{
		isDashing = true;
		GetComponent<Enemy>().canMove = false;
		GetComponent<Enemy>().canShoot = false;

		// Each frame moves localScale.x * dashForce units along local x until 3 units from the
		// start, so the sign set by Update picks the direction.
		float dashForce = 1;
		float dashLimit = 3;

		
		print("IN DASHING");
		
		// The 0.75 s wind-up equals dashAnimLength, the time BoomerAnimations holds dash1 before
		// switching to dash2.
		yield return new WaitForSeconds(.75f);
		
		Vector3 currentPosition = transform.position;
		while(Mathf.Abs(currentPosition.x - transform.position.x) <= dashLimit)
		{
			// Probes half a unit ahead, along the localScale.x axis it moves on, for a wall.
			if(!Physics.Raycast(transform.position, new Vector3(transform.localScale.x,0,0), out rayHit, .5f))
			
			{
				transform.Translate((transform.localScale.x * dashForce), 0, 0, Space.Self);
			}
			else
			{
				// On a wall hit, pushes the reference point far away so the distance test fails
				// and the dash ends; e.g. with x near 213, |300 - 213| is 87, over the limit of 3.
				currentPosition.x = dashLimit*100;
			}
			yield return new WaitForEndOfFrame();
		}
			

		isDashing = false;
		GetComponent<Enemy>().canMove = true;
		GetComponent<Enemy>().canShoot = true;

		print("DONE DASHING");
	}
}
