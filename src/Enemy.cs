/*
 * Holds an enemy's health and the movement and shooting flags that other scripts read and set.
 * Player bullets entering the trigger subtract their PlayerShot damage and start a one-second red
 * flash. At zero or below the enemy explodes, may drop a pickup and is destroyed, except the boss
 * named Boomer, which runs Win to end the level. Update mirrors ordinary enemies to match facing;
 * BoomerAI flips the boss instead.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {

	public int health;
	public bool isMoving;
	public bool canShoot = true;
	public bool canMove = true;
	public int facing = 1;
	void OnTriggerEnter(Collider c){
	
		// Only objects whose name contains Bullet and whose tag is Player deal damage, so enemy
		// shots that take the enemy's tag never hurt enemies; an enemy already at 0 takes no more.
		if(c.gameObject.name.Contains("Bullet") && c.gameObject.tag == "Player" && health > 0){
			// Restarting hit resets the one-second red flash on each new hit.
			StopCoroutine("hit");
			StartCoroutine("hit");
			
			// The shot's damage is truncated to an int.
			health -= (int) c.transform.GetComponent<PlayerShot>().damage;
			
			if(health <= 0)
			{
				GameObject.Find("MegaMan").audio.PlayOneShot((AudioClip) Resources.Load("Sounds/enemy_explosion"));
				GameObject explosion = (GameObject) Resources.Load("explosion");
				GameObject sparkle = (GameObject) Resources.Load("Sparkle Rising");
				Instantiate(explosion, transform.position, Quaternion.identity);
				if(name == "Boomer")
				{
					Instantiate(explosion, transform.position, Quaternion.Euler(180,0,0));
					Instantiate(explosion, transform.position, Quaternion.Euler(270,0,0));
					Instantiate(explosion, new Vector3(transform.position.x+1,transform.position.y,transform.position.z), Quaternion.identity);
					Instantiate(sparkle, transform.position, Quaternion.identity); 
				}
				
				// Half the time a Health pickup drops; otherwise a 1-in-5 roll drops a Life. That
				// is 10% Life overall and 40% nothing.
				if(Random.Range(1,3) == 1)    Instantiate(Resources.Load("Health"), transform.position, Quaternion.Euler(270,0,0));
				else if(Random.Range(1,6) == 2)     Instantiate(Resources.Load("Life"), transform.position, Quaternion.Euler(270,0,0));
				
				if(name == "Boomer")
				{
					StartCoroutine("Win");
					
					
				}
				else
				{
					Destroy(gameObject);
				}
			}
		}
	}
	/// <summary>
	/// Hides the boss and turns off its collider instead of destroying it, so this coroutine keeps
	/// running until the main menu loads 7 s later.
	/// </summary>
	IEnumerator Win()
	{
		
		renderer.enabled = false;
		collider.enabled = false;
		GameObject.Find("boomerHealth").renderer.enabled = false;
		// The hidden boss stops attacking and throwing while the stage-clear plays.
		GetComponent<BoomerAI>().StopAllCoroutines();
		GetComponent<EnemyShoot>().enabled = false;

		GameObject.Find("bossmusic").audio.Stop();
		GameObject.Find("MegaMan").audio.PlayOneShot((AudioClip) Resources.Load("Sounds/music_stageclear"));
		yield return new WaitForSeconds(7);
		Application.LoadLevel("MainMenu");
	}
	IEnumerator hit(){
		GameObject.Find("MegaMan").audio.PlayOneShot((AudioClip) Resources.Load("Sounds/enemy_gettinghit"));
		if (name == "Boomer")
		{
			// For the boss, this freezes movement and shots and sets isDamaged, which selects the
			// hurt frame, for the length of the flash.
			GetComponent<Enemy>().canMove = false;
			GetComponent<Enemy>().canShoot = false;
			GetComponent<BoomerAI>().isDamaged = true;
		}

		renderer.material.SetColor("_Color", Color.red);
		yield return new WaitForSeconds(1);
		renderer.material.SetColor("_Color", Color.white);
		if (name == "Boomer")
		{
			GetComponent<Enemy>().canMove = true;
			GetComponent<Enemy>().canShoot = true;
			GetComponent<BoomerAI>().isDamaged = false;
		}
		yield return 0;
	}
	void Update()
	{
		Vector3 currentScale = transform.localScale;
		if(!name.Contains("Boomer"))
		{
			// facing 1 needs a positive x scale and -1 a negative one; a zero scale counts as
			// positive.
			if( (facing == 1 && currentScale.x < 0) ||
				(facing == -1 && currentScale.x >= 0))
			{
				transform.localScale = new Vector3(-currentScale.x, currentScale.y, currentScale.z);
			}
		}
	}
}
