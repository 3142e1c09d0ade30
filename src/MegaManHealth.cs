/*
 * Shows the player's health bar and runs health refills. Every Update it reads
 * MegaManController.health from the object named MegaMan and shows the matching preloaded texture,
 * so its own health field only mirrors the controller's. AddHealth starts two coroutines that
 * share the addingHealth flag. HealthGain raises the controller's health one point every 0.05 s,
 * up to the controller's maxHealth. HealthNoise plays a tick every 0.1 s while that flag stays
 * true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MegaManHealth : MonoBehaviour {
	
  /// <summary>
  /// Sizes the texture table to 29 entries, 0 through 28. This is separate from the controller's
  /// maxHealth of 20, so bar frames above 20 show only if the controller's cap is raised.
  /// </summary>
  private const int maxHealth = 28;
  private int health;
  private Texture2D[] textures = new Texture2D[maxHealth + 1];
  public bool addingHealth = false;
    
  void Start () {
    health = maxHealth;
      
    // Each index holds the bar image for that many health points; Health00 is the empty bar.
    textures[0] = Resources.Load("Health00", typeof(Texture2D)) as Texture2D;
    textures[1] = Resources.Load("Health01", typeof(Texture2D)) as Texture2D;
    textures[2] = Resources.Load("Health02", typeof(Texture2D)) as Texture2D;
    textures[3] = Resources.Load("Health03", typeof(Texture2D)) as Texture2D;
    textures[4] = Resources.Load("Health04", typeof(Texture2D)) as Texture2D;
    textures[5] = Resources.Load("Health05", typeof(Texture2D)) as Texture2D;
    textures[6] = Resources.Load("Health06", typeof(Texture2D)) as Texture2D;
    textures[7] = Resources.Load("Health07", typeof(Texture2D)) as Texture2D;
    textures[8] = Resources.Load("Health08", typeof(Texture2D)) as Texture2D;
    textures[9] = Resources.Load("Health09", typeof(Texture2D)) as Texture2D;
    textures[10] = Resources.Load("Health10", typeof(Texture2D)) as Texture2D;
    textures[11] = Resources.Load("Health11", typeof(Texture2D)) as Texture2D;
    textures[12] = Resources.Load("Health12", typeof(Texture2D)) as Texture2D;
    textures[13] = Resources.Load("Health13", typeof(Texture2D)) as Texture2D;
    textures[14] = Resources.Load("Health14", typeof(Texture2D)) as Texture2D;
    textures[15] = Resources.Load("Health15", typeof(Texture2D)) as Texture2D;
    textures[16] = Resources.Load("Health16", typeof(Texture2D)) as Texture2D;
    textures[17] = Resources.Load("Health17", typeof(Texture2D)) as Texture2D;
    textures[18] = Resources.Load("Health18", typeof(Texture2D)) as Texture2D;
    textures[19] = Resources.Load("Health19", typeof(Texture2D)) as Texture2D;
    textures[20] = Resources.Load("Health20", typeof(Texture2D)) as Texture2D;
    textures[21] = Resources.Load("Health21", typeof(Texture2D)) as Texture2D;
    textures[22] = Resources.Load("Health22", typeof(Texture2D)) as Texture2D;
    textures[23] = Resources.Load("Health23", typeof(Texture2D)) as Texture2D;
    textures[24] = Resources.Load("Health24", typeof(Texture2D)) as Texture2D;
    textures[25] = Resources.Load("Health25", typeof(Texture2D)) as Texture2D;
    textures[26] = Resources.Load("Health26", typeof(Texture2D)) as Texture2D;
    textures[27] = Resources.Load("Health27", typeof(Texture2D)) as Texture2D;
    textures[maxHealth] = Resources.Load("Health28", typeof(Texture2D)) as Texture2D;
  }
    
  IEnumerator HealthGain (int numHealth) {
    addingHealth = true;
    // These locals hide the fields of the same names and come from the controller.
    int maxHealth = GameObject.Find("MegaMan").GetComponent<MegaManController>().maxHealth;
    int health = GameObject.Find("MegaMan").GetComponent<MegaManController>().health;
    // The target is capped at the controller's maxHealth. Example: health 17 plus 5 caps at 20, so
    // the loop runs 3 times over about 0.15 s; at full health it runs zero times.
    int healthGained = health + numHealth > maxHealth ? maxHealth : health + numHealth;
      
    for (int i = health; i < healthGained; i++) {
      print (i);
      // Increments rather than assigns, so damage taken during the refill is kept.
      GameObject.Find("MegaMan").GetComponent<MegaManController>().health++;
      yield return new WaitForSeconds(0.05f);
    }
    
    addingHealth = false;
  }
  
  IEnumerator HealthNoise () {
    print("ADDING HEALTH");
    // Each pass waits before playing, so one more tick can sound just after the refill ends.
    while (addingHealth) {
      yield return new WaitForSeconds(0.1f);
      GameObject.Find("MegaMan").audio.PlayOneShot(Resources.Load("Sounds/megaman_healthgain") as AudioClip);
    }
  }
    
	/// <summary>
	/// HealthGain must start first: it sets addingHealth before its first yield, so HealthNoise
	/// sees true. With no points to add, HealthGain clears the flag at once and no tick plays.
	/// </summary>
	public void AddHealth(int numHealth) {
		StartCoroutine("HealthGain", numHealth);
		StartCoroutine("HealthNoise");
	}
	
	void Update () {
	    health = GameObject.Find("MegaMan").GetComponent<MegaManController>().health;
      
        // Health values outside 0 to 28, such as a negative value after a hit, match no case, and
        // the previous texture stays.
        switch(health) {
        case 0: renderer.material.mainTexture = textures[0]; break;
        case 1: renderer.material.mainTexture = textures[1]; break;
        case 2: renderer.material.mainTexture = textures[2]; break;
        case 3: renderer.material.mainTexture = textures[3]; break;
        case 4: renderer.material.mainTexture = textures[4]; break;
        case 5: renderer.material.mainTexture = textures[5]; break;
        case 6: renderer.material.mainTexture = textures[6]; break;
        case 7: renderer.material.mainTexture = textures[7]; break;
        case 8: renderer.material.mainTexture = textures[8]; break;
        case 9: renderer.material.mainTexture = textures[9]; break;
        case 10: renderer.material.mainTexture = textures[10]; break;
        case 11: renderer.material.mainTexture = textures[11]; break;
        case 12: renderer.material.mainTexture = textures[12]; break;
        case 13: renderer.material.mainTexture = textures[13]; break;
        case 14: renderer.material.mainTexture = textures[14]; break;
        case 15: renderer.material.mainTexture = textures[15]; break;
        case 16: renderer.material.mainTexture = textures[16]; break;
        case 17: renderer.material.mainTexture = textures[17]; break;
        case 18: renderer.material.mainTexture = textures[18]; break;
        case 19: renderer.material.mainTexture = textures[19]; break;
        case 20: renderer.material.mainTexture = textures[20]; break;
        case 21: renderer.material.mainTexture = textures[21]; break;
        case 22: renderer.material.mainTexture = textures[22]; break;
        case 23: renderer.material.mainTexture = textures[23]; break;
        case 24: renderer.material.mainTexture = textures[24]; break;
        case 25: renderer.material.mainTexture = textures[25]; break;
        case 26: renderer.material.mainTexture = textures[26]; break;
        case 27: renderer.material.mainTexture = textures[27]; break;
        case 28: renderer.material.mainTexture = textures[maxHealth]; break;
        }
	}
    
}
