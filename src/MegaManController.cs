/*
 * Drives the player each frame from keyboard input: running that is blocked by short side
 * raycasts, a jump whose upward step shrinks every frame the key is held, a fixed-distance slide,
 * ladder climbing with the rigidbody's Y frozen, and a hold-to-charge shot that spawns bullet
 * prefabs. Collision and trigger callbacks handle landing sounds, item pickups, enemy contact
 * damage, entering and leaving ladders, and the boss-room cutscene. Those callbacks set flags such
 * as isGrounded, isAttachedToLadder, atBoss and canInput, and Update reads them. Update calls
 * canPlayerJump before any movement, so grounding always reflects the current frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MegaManController : SpriteAnimator {
	/// <summary>
	/// Starting height step of a jump. Each jumping frame multiplies tmpForce by jumpRate (0.85)
	/// before moving, so the steps are 0.425, 0.361, 0.307 and so on, about 2.83 units in total if
	/// the key is held throughout.
	/// </summary>
	private const float jumpForce = 0.50f;
	/// <summary>
	/// Slide step per frame, multiplied by localScale.x. With slideLimit 1.0, an unblocked slide at
	/// unit scale stops after two steps: 0.705 is under the limit and 1.41 reaches it.
	/// </summary>
	private const float slideForce = 0.705f;
	/// <summary>
	/// Ground step per Update while running; airborne running uses 0.075 instead. These steps are
	/// per frame and are not scaled by Time.deltaTime.
	/// </summary>
	private const float moveForce = 0.05f;
	private const float climbForce = 0.04f;
	private const float slideLimit = 1.0f;
	
	public bool isGrounded;
	public bool isRunning = false;
	public bool isSliding = false;
	public bool isShooting = false;
	public bool isCharging = false;
	public bool isClimbing = false;
	public bool isAttachedToLadder = false;
	public bool isDying = false;
	private float lastShot;
	/// <summary>
	/// Lowered by 2 for each enemy trigger contact and raised one point at a time by MegaManHealth.
	/// Starting from 20, ten hits reach 0.
	/// </summary>
	public int health; // current health
	public int maxHealth = 20;
	private bool canClimb = false;
	/// <summary>
	/// Facing right (1) goes with a negative localScale.x, which Update enforces every frame.
	/// </summary>
	public int facing = 1; // -1 = left, 1 = right
	/// <summary>
	/// Cleared during EnterLair. While it is false, Update still refreshes grounding, the side
	/// checks and orientation, but ignores every key.
	/// </summary>
	public bool canInput = true;
	public bool isJumping = false;
	private float tmpForce = jumpForce;
	private bool startRun = false;
	
	public Vector3 direction = new Vector3(0f, 0f, 0f);
	public Vector3 shootOffset = new Vector3 (0f, 0f, 0f);
	public float shotDamage = 1f;
	
	private Vector3 currentPosition;
	public float rate;
	private int chargeLevel = 0;
	private float chargeTimer = 0f;
	/// <summary>
	/// Seconds the shoot key must be held for a medium charge (1) and a full charge (2).
	/// </summary>
	private float medShotTimer = 1f;
	private float fullShotTimer = 2f;
	
	private RaycastHit rayHit;
	private bool canJump = true;
	private float jumpRate = 0.85f;
	/// <summary>
	/// Set when the shoot key goes down and cleared on release; charge time builds up only while it
	/// is set.
	/// </summary>
	private bool keyDown = false;
	private bool canSlide = true;
	
	/// <summary>
	/// slideKey and downKey are both S. The slide check requires !canClimb, so inside a ladder
	/// trigger S attaches to or descends the ladder instead of sliding.
	/// </summary>
	private KeyCode jumpKey = KeyCode.Space;
	private KeyCode slideKey = KeyCode.S;
	private KeyCode shootKey = KeyCode.Slash;
	private KeyCode leftKey = KeyCode.A;
	private KeyCode rightKey = KeyCode.D;
	private KeyCode upKey = KeyCode.W;
	private KeyCode downKey = KeyCode.S;
	public bool atBoss = false;
	/// <summary>
	/// Cleared when a side ray hits a Solid object; checked before each horizontal step.
	/// </summary>
	private bool canRunRight = true;
	private bool canRunLeft = true;
	
	// Use this for initialization
	void Start () {
		health = maxHealth;
	}
	
	/// <summary>
	/// The landing sound plays only if ground lies within 0.6 units below, so hitting a Solid wall
	/// in mid-air is silent. Any Item-tagged object is destroyed; a name containing Health adds 5
	/// through MegaManHealth, and one containing Life adds a life.
	/// </summary>
	void OnCollisionEnter (Collision c) {
		if (c.gameObject.tag.Equals("Solid")) {
			if (Physics.Raycast(transform.position, Vector3.down, out rayHit, 0.6f)) {
				audio.PlayOneShot(Resources.Load("Sounds/megaman_landing") as AudioClip);
			}
		}
		if (c.gameObject.tag.Equals("Item")) {
			if (c.gameObject.name.Contains("Health")) {
				GameObject.Find("MegaHealth").GetComponent<MegaManHealth>().AddHealth(5);
			}
			if (c.gameObject.name.Contains("Life")) {
				audio.PlayOneShot(Resources.Load("Sounds/pick_up_1up") as AudioClip);
				GameObject.Find("GameState").GetComponent<GameState>().lives++;
				print ("life");
			}
			Destroy(c.gameObject);
			
		}
	}
	
	void OnCollisionExit (Collision c) {
		// Leaving any collision unparents the player, so it no longer moves with a parent
		// transform.
		transform.parent = null;
	}
	
	/// <summary>
	/// Damage flash: tints grey, toggles visibility at the end of 10 frames, then restores the
	/// renderer and the white tint.
	/// </summary>
	IEnumerator hit () {
		audio.PlayOneShot(Resources.Load("Sounds/megaman_gettinghit") as AudioClip);
		renderer.material.SetColor("_Color", Color.gray);
		for (int i = 0; i < 10; i++) {
			renderer.enabled = !renderer.enabled;
			yield return new WaitForEndOfFrame();
		}
		renderer.enabled = true;
		renderer.material.SetColor("_Color", Color.white);
		yield return 0;
	}
	
	void OnTriggerEnter (Collider c) {
		if (c.gameObject.tag.Equals("Ladder")) {
			// Sliding will cancel climbing
			if (!isSliding) {
				canClimb = true;
			}
		}
		
		if (c.gameObject.tag.Equals("Enemy")) {
			// Stopping the flash by name before restarting it keeps two flashes from toggling the
			// renderer at once.
			StopCoroutine("hit");
			StartCoroutine("hit");
			// Later hits while health is at or below 0 start Death again; the isDying check in
			// Death makes those calls do nothing.
			health -= 2;
			if (health <= 0) {
				StartCoroutine("Death");
			}
		}
		
		if (c.gameObject.tag.Equals("AtBoss")) {
			atBoss = true;
			StartCoroutine("EnterLair");
		}
	}
	
	void OnTriggerStay(Collider c) {
		if (c.gameObject.tag == "Ladder") {
			if (!isAttachedToLadder) {
				// Attaches when down is held, or up while airborne. X snaps to the ladder's centre
				// and Y is frozen so physics doesn't pull the player down while climbing moves it
				// by translation.
				if (Input.GetKey(downKey) || ((Input.GetKey(upKey) && !isGrounded))) {
					isAttachedToLadder = true;
					rigidbody.constraints |= RigidbodyConstraints.FreezePositionY;
					transform.position = new Vector3(c.transform.position.x, transform.position.y, transform.position.z);
						
				}	
			}
		}
		if (c.gameObject.tag == "AtBoss") {
			atBoss = true;
		}
	}
	
	/// <summary>
	/// Cutscene with input off. The player walks right 0.015 per frame until 2.5 units from the
	/// start (167 frames). Then the health-bar intro and the boss intro run one after the other,
	/// each yield return waiting for its coroutine to finish. Finally the audio listener passes to
	/// bossmusic.
	/// </summary>
	IEnumerator EnterLair() {
		canInput = false;
		float move = 0.015f; // 1 frame
		Vector3 currentPos = transform.position;
		audio.Stop();
		
		// Walk into the room
		while (transform.position.x - currentPos.x < 2.5f) {
			// Update can't clear this while canInput is false, so the running pose holds for the
			// whole walk.
			isRunning = true;
			transform.Translate(move, 0f, 0f);
			yield return new WaitForEndOfFrame();
		}
		
		isRunning = false;
		// start boomer intro
		GameObject.Find("boomerHealth").renderer.enabled = true;
		yield return StartCoroutine(GameObject.Find("boomerHealth").GetComponent<lifebarBoomerScript>().HealthIntro());
		yield return new WaitForSeconds(0.5f);
		
		GameObject.Find("Boomer").renderer.enabled = true;
		yield return StartCoroutine(GameObject.Find("Boomer").GetComponent<BoomerAI>().Intro());
		GetComponent<AudioListener>().enabled = false;
		GameObject.Find("bossmusic").GetComponent<AudioListener>().enabled = true;
		GameObject.Find("bossmusic").audio.enabled = true;
		
		canInput = true;
	}
	
	/// <summary>
	/// isDying makes this act only once: it takes a life, hides the player behind an explosion, and
	/// reloads the scene only while lives is still 0 or more.
	/// </summary>
	IEnumerator Death () {
		if (!isDying) {
			isDying = true;
			GameObject.Find("GameState").GetComponent<GameState>().lives--;
			StopCoroutine("hit");
			renderer.enabled = false;
			Instantiate(Resources.Load("megamanExplosion") as GameObject, transform.position, Quaternion.identity);
			audio.PlayOneShot(Resources.Load("Sounds/megaman_death_sound") as AudioClip);
			if (GameObject.Find("GameState").GetComponent<GameState>().lives >= 0) {
				Application.LoadLevel("boomer_kuwanger");
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	void OnTriggerExit(Collider c) {
		if (c.gameObject.tag == "Ladder") {
			// End of ladder
			collider.isTrigger = false;
			isAttachedToLadder = false;
			canClimb = false;
			rigidbody.constraints &= ~RigidbodyConstraints.FreezePositionY;
		}
		
		if (c.gameObject.tag == "Solid" && c.isTrigger) {
			c.isTrigger = false;
		}
		// Cleared when leaving any trigger; OnTriggerStay sets it again while the player stays
		// inside an AtBoss volume.
		atBoss = false;
		
	}
	
	/// <summary>
	/// Grounded only when the first object within 0.6 units straight down is tagged Solid; landing
	/// also ends isJumping.
	/// </summary>
	void canPlayerJump () {
		if (Physics.Raycast(transform.position, Vector3.down, out rayHit, 0.6f)) {
			canJump = rayHit.transform.gameObject.tag.Equals("Solid");
			isGrounded = canJump;
			if (canJump) {
				isJumping = false;
			}
		} else {
			canJump = false;
			isGrounded = false;
		}
	}
	
	void Update() {
		if (Input.GetKeyDown(KeyCode.P)) {
			print("p");
			transform.position = GameObject.Find("bossLoc").transform.position;
		}
		// A hit on a non-Solid object leaves the flag as it was last frame; only a clear ray sets
		// it back to true.
		if (Physics.Raycast(transform.position, Vector3.right, out rayHit, 0.5f)) {
			if (rayHit.collider.tag == "Solid") {
				canRunRight = false;
			}
		} else {
			canRunRight = true;
		}
		
		if (Physics.Raycast(transform.position, Vector3.left, out rayHit, 0.5f)) {
			if (rayHit.collider.tag == "Solid") {
				canRunLeft = false;
			}
		} else {
			canRunLeft = true;
		}
	
	
		// CHECK FOR COLLISIONS
		canPlayerJump();
		isShooting = Time.time - lastShot < 0.4 || isCharging;	
		
		// CHECK CHARACTER ORIENTATION
		Vector3 localScale = transform.localScale;
		// Facing right needs a negative x scale: facing 1 with scale x 1 flips it to -1. This runs
		// before the canInput check, so the sprite still turns during cutscenes.
		if ((facing == 1 && localScale.x >= 0) || (facing == -1 && localScale.x < 0)) {
			transform.localScale = new Vector3(-localScale.x, localScale.y, localScale.z);
		}
		
		if (!canInput) {
			return;
		}
		
		// MOVEMENT LEFT
		if (Input.GetKey(leftKey) && !Input.GetKey (rightKey)) {
			if (facing != -1) {
				isSliding = false;
			}
			facing = -1;
		}
		if (Input.GetKey(leftKey) && facing == -1) {
			isRunning = isGrounded && !isSliding;
			if (!isSliding && !isAttachedToLadder && canRunLeft) {
				if (isJumping) {
					transform.Translate(-0.075f, 0f, 0f);
				} else {
					transform.Translate(-moveForce, 0f, 0f);		
				}
			}
		}
		
		// MOVEMENT RIGHT
		if (Input.GetKey(rightKey) && !Input.GetKey (leftKey)) {
			if (facing != 1) {
				isSliding = false;
			}
			facing = 1;
		}
		if (Input.GetKey(rightKey) && facing == 1) {
			isRunning = isGrounded && !isSliding;
			if (!isSliding && !isAttachedToLadder && canRunRight) {
				if (isJumping) {
					transform.Translate(0.075f, 0f, 0f);
				} else {
					transform.Translate(moveForce, 0f, 0f);		
				}
			}
		}
		
		// PLAYER JUMP
		if (Input.GetKeyDown(jumpKey)) {
			// On a ladder the jump key only lets go: Y is unfrozen, the body is woken so gravity
			// acts again, and the rest of this Update is skipped.
			if (isAttachedToLadder) {
				// Jump off ladder
				rigidbody.constraints &= ~RigidbodyConstraints.FreezePositionY;
				rigidbody.WakeUp();
				isAttachedToLadder = false;
				isClimbing = false;
				return;
			}
			if (canJump) {
				isSliding = false;
				isJumping = true;
			}
		}
		
		if (Input.GetKeyUp (rightKey) || Input.GetKeyUp(leftKey)) {
			isRunning = false;
		}
		// Releasing jump stops the rise at once and restores full force for the next jump, so a
		// short tap gives a low jump.
		if (Input.GetKeyUp(jumpKey)) {
			isJumping = false;
			tmpForce = jumpForce;
		} else if (isJumping) {
			tmpForce *= jumpRate;
			if (tmpForce > 0) {
				transform.Translate(0f, tmpForce, 0f);
			} else {
				tmpForce = 0f;
			}
		}	
		
		// PLAYER SLIDE
		if (Input.GetKeyDown(slideKey) && canJump && !isSliding && !canClimb) {
			GameObject obj = Resources.Load("Fluffy Smoke") as GameObject;
			Instantiate (obj, new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z), Quaternion.identity);
			isSliding = true;
			currentPosition = transform.position;
		} 
		
		
		// PLAYER FIRE
		if (Input.GetKeyDown(shootKey) && !isSliding) {
			isShooting = true;
			chargeTimer = 0f;
			keyDown = true;
		}
		// This also runs on the press frame, so chargeLevel is recomputed from a zero timer and
		// the previous shot's level isn't reused.
		if (!Input.GetKeyUp(shootKey) && keyDown) {
			isCharging = true;
			chargeTimer += Time.deltaTime;
			if (chargeTimer >= fullShotTimer) {
				// Full charge
				if (transform.GetChildCount() == 1) {
					GameObject chargeEffect = Instantiate (Resources.Load("ChargeFull"), new Vector3(0f, 0f, 0f), transform.rotation) as GameObject;
					chargeEffect.transform.parent = transform;
					chargeEffect.transform.position = new Vector3(transform.position.x + 0.35f*facing, transform.position.y - 0.1f, transform.position.z - 4.9f);
				}
				chargeLevel = 2;
			} else if (chargeTimer >= medShotTimer) {
				// Medium charge
				if (transform.GetChildCount() < 1) {
					GameObject chargeEffect = Instantiate (Resources.Load("ChargeMed"), new Vector3(facing * 3, 0f, 1f), transform.rotation) as GameObject;
					chargeEffect.transform.parent = transform;
					chargeEffect.transform.position = new Vector3(transform.position.x + 0.35f*facing, transform.position.y - 0.1f, transform.position.z - 5f);
				}
				chargeLevel = 1;
			} else {
				// Small charge
				chargeLevel = 0;
			}
		}
		// Release destroys every child, removing the charge effects. A bullet spawns only while at
		// most three objects are tagged Player; its children take this object's tag, so live shots
		// can count toward that cap.
		if (Input.GetKeyUp(shootKey) && !isSliding) {
			isShooting = true;
			isCharging = false;
			keyDown = false;
			lastShot = Time.time;
			direction = new Vector3( facing, 0f, 0f );
			Vector3 shootLoc = transform.position + scaleShot(shootOffset, new Vector3( facing, 0f, 0f));
			foreach (Transform child in transform) {
				Destroy(child.gameObject);
			}
			
			if (GameObject.FindGameObjectsWithTag("Player").Length <= 3) {
				GameObject shot = Instantiate(Resources.Load("Bullet"), shootLoc, transform.rotation) as GameObject;
				
				foreach (Transform child in shot.transform) {
					child.tag = tag;
				}
				
				float damage = shotDamage;
				// With shotDamage 1, charge levels 0, 1 and 2 deal 1, 2 and 4 damage; charged
				// shots are also scaled 1.5x or 2x.
				switch (chargeLevel) {
				case 1:
					audio.PlayOneShot(Resources.Load("Sounds/megaman_chargeshot") as AudioClip);
					damage *= 2f;
					shot.transform.localScale *= 1.5f;
					shot.transform.GetChild(0).renderer.material.color = Color.blue;
					break;
				case 2:
					audio.PlayOneShot(Resources.Load("Sounds/megaman_chargeshot") as AudioClip);
					damage *= 4f;
					shot.transform.localScale *= 2.0f;
					shot.transform.GetChild(0).renderer.material.color = Color.cyan;
					break;
				default:
					audio.PlayOneShot(Resources.Load("Sounds/megaman_bustershot") as AudioClip);
					break;
				}
				// The bullet's first child holds the PlayerShot that receives damage, direction
				// and rate.
				shot.transform.GetChild(0).GetComponent<PlayerShot>().damage = damage; 
				shot.transform.GetChild(0).GetComponent<PlayerShot>().direction = direction;
				shot.transform.GetChild(0).GetComponent<PlayerShot>().rate = rate;
			}
		}
		
		// Attached to ladder
		if (isAttachedToLadder) {
			if (!isSliding) {
				if (Input.GetKey(upKey)) {
					isClimbing = true;
					isJumping = false;
					transform.Translate(0f, climbForce, 0f);
					
				} else if (Input.GetKey(downKey)) {
					isClimbing = true;
					isJumping = false;
					transform.Translate(0f, -climbForce, 0f);
				} else {
					isClimbing = false;
				}
			}
		}
		
		// SLIDING
		if (isSliding) {
			// The ray points the way the player faces. An obstacle within 0.5 units ends the
			// slide; otherwise the slide ends once slideLimit has been covered.
			if (!Physics.Raycast(transform.position, new Vector3 (-transform.localScale.x, 0f, 0f), out rayHit, 0.5f)) {
			transform.Translate(transform.localScale.x * -slideForce, 0f, 0f);
				if (Mathf.Abs(currentPosition.x - transform.position.x) >= slideLimit) {
					isSliding = false;
				}	
			} else {
				isSliding = false;
			}
		}
	}
	
	/// <summary>
	/// Multiplies b by s on each axis, but keeps b's component where s is zero. Example: b (0.5,
	/// 0.2, 0) with s (-1, 0, 0) gives (-0.5, 0.2, 0).
	/// </summary>
	Vector3 scaleShot (Vector3 b, Vector3 s)
    {
        return new Vector3 {
            x = s.x == 0f ? b.x : b.x * s.x,
            y = s.y == 0f ? b.y : b.y * s.y,
            z = s.z == 0f ? b.z : b.z * s.z
        };
    }
	
	void OnGUI () {
	}
}
