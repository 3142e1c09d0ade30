using UnityEngine;
using System;

/// <summary>
/// Persists across scene loads and owns the lives count, the pause flag and the pause overlay.
/// </summary>
public class GameState : MonoBehaviour {

    public string currentState;
    public GameObject megaLives;
    private bool done = false;
	public int lives = 3;
	private bool unPaused = true;
	private KeyCode pauseKey = KeyCode.Escape;

	// Use this for initialization
	void Start () {
		// Kept alive across scene loads so lives and pause state carry from stage to stage.
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Game over fires once when lives go below zero; done is cleared once lives are back at zero
		// or more, so the next game over loads the menu again.
		if( lives < 0 && !done)
		{
			done = true;
			lives = 2;
			Application.LoadLevel("MainMenu");
		}
		else if( lives >= 0)
			done = false;
		
		try
		{
		   
			// The lives label only exists in some scenes; when it is missing the lookup throws and
			// the empty catch skips the update.
			GameObject.Find("MegaLivesAmount").GetComponent<TextMesh>().text = lives.ToString();
		}
		catch
		{
		}



		if( Input.GetKeyDown( pauseKey))
		{
			unPaused = !unPaused;
			// Enemy-tagged objects named with "Bullet" carry PlayerShot instead of Enemy and
			// EnemyShoot, so they are toggled separately. Boomer's thrower is only on during its
			// throws, so unpausing leaves it off.
			foreach( GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
			{
				if(!enemy.name.Contains("Bullet"))
				{
				    enemy.GetComponent<EnemyShoot>().enabled = unPaused && !enemy.name.Contains("Boomer");
					enemy.GetComponent<Enemy>().canMove = unPaused;
					enemy.GetComponent<Enemy>().canShoot = unPaused;
				}
				else
				{
					enemy.GetComponent<PlayerShot>().enabled = unPaused;
				}

			}

			foreach( GameObject player in GameObject.FindGameObjectsWithTag("Player"))
			{
				if(player.name.Contains("Bullet"))
				{
				    player.GetComponent<PlayerShot>().enabled = unPaused;
				}
				else
				{
					player.GetComponent<MegaManController>().enabled = unPaused;
				}

			}
			
			// true becomes 1 and false becomes 0, so pausing stops physics and WaitForSeconds
			// timers.
			Time.timeScale = Convert.ToInt32(unPaused);
			if(!unPaused)
			currentState = "Paused";
			else
			currentState = string.Empty;
		}
		
	}
	
	void OnGUI()
	{
		if(unPaused==false)
		{
			GUI.Box( new Rect( 0,0,Screen.width,Screen.height), string.Empty);
			
			if( GUI.Button( new Rect( Screen.width/2.5f,Screen.height/4f,157,50), "Resume"))
			{
			    // Resume repeats the Escape toggle with unPaused forced to true, so both paths
			    // leave the same state.
			    currentState = string.Empty;
				unPaused = true;
				foreach( GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
			    {
				    if(!enemy.name.Contains("Bullet"))
					{				    
				        enemy.GetComponent<EnemyShoot>().enabled = unPaused && !enemy.name.Contains("Boomer");
					    enemy.GetComponent<Enemy>().canMove = unPaused;
					    enemy.GetComponent<Enemy>().canShoot = unPaused;
					}
					else
					{
					    enemy.GetComponent<PlayerShot>().enabled = unPaused;
					}
			    }
			
				foreach( GameObject player in GameObject.FindGameObjectsWithTag("Player"))
			    {
				    if(player.name.Contains("Bullet"))
					{
				        player.GetComponent<PlayerShot>().enabled = unPaused;
					}
					else
					{
					    player.GetComponent<MegaManController>().enabled = unPaused;
					}
			    }
			
			    Time.timeScale = Convert.ToInt32(unPaused);
			}
		
			if( GUI.Button( new Rect( Screen.width/2.5f,Screen.height/3f,157,50), "Exit"))
			{
				// Time runs again in the menu it loads.
				unPaused = true;
				Time.timeScale = 1;
				currentState = string.Empty;
				Application.LoadLevel("MainMenu");
			}
		}
	}
}
