/*
 * Drives a boss life bar by swapping the renderer's main texture among 29 images, one per health
 * value 0 to 28. Start caches the Enemy on the object named Boomer and loads the images.
 * HealthIntro then runs a filling animation alongside a repeating sound on the object named
 * MegaMan. Only once the fill sets intro does Update begin copying the Enemy's health into the
 * shown texture, so the bar stays unchanged until HealthIntro is called and finishes.
 */
using UnityEngine;
using System.Collections;

public class lifebarBoomerScript : MonoBehaviour {

  private const int maxHealth = 28;
  private int health;
  private Enemy Boomer;
  public bool intro = false;
  /// <summary>
  /// One slot per health value 0 through maxHealth, hence maxHealth + 1 = 29 slots.
  /// </summary>
  private Texture2D[] textures = new Texture2D[maxHealth + 1] ;
	// Use this for initialization
	void Start () {
    // The result of Find is used directly, so an object named Boomer with an Enemy component must
    // exist when Start runs.
    Boomer = GameObject.Find("Boomer").GetComponent<Enemy>();
    health = maxHealth;
    // Names are BHealth plus the two-digit index, so textures[n] is the image for health n.
    textures[0] = Resources.Load("BHealth00", typeof(Texture2D)) as Texture2D;
    textures[1] = Resources.Load("BHealth01", typeof(Texture2D)) as Texture2D;
    textures[2] = Resources.Load("BHealth02", typeof(Texture2D)) as Texture2D;
    textures[3] = Resources.Load("BHealth03", typeof(Texture2D)) as Texture2D;
    textures[4] = Resources.Load("BHealth04", typeof(Texture2D)) as Texture2D;
    textures[5] = Resources.Load("BHealth05", typeof(Texture2D)) as Texture2D;
    textures[6] = Resources.Load("BHealth06", typeof(Texture2D)) as Texture2D;
    textures[7] = Resources.Load("BHealth07", typeof(Texture2D)) as Texture2D;
    textures[8] = Resources.Load("BHealth08", typeof(Texture2D)) as Texture2D;
    textures[9] = Resources.Load("BHealth09", typeof(Texture2D)) as Texture2D;
    textures[10] = Resources.Load("BHealth10", typeof(Texture2D)) as Texture2D;
    textures[11] = Resources.Load("BHealth11", typeof(Texture2D)) as Texture2D;
    textures[12] = Resources.Load("BHealth12", typeof(Texture2D)) as Texture2D;
    textures[13] = Resources.Load("BHealth13", typeof(Texture2D)) as Texture2D;
    textures[14] = Resources.Load("BHealth14", typeof(Texture2D)) as Texture2D;
    textures[15] = Resources.Load("BHealth15", typeof(Texture2D)) as Texture2D;
    textures[16] = Resources.Load("BHealth16", typeof(Texture2D)) as Texture2D;
    textures[17] = Resources.Load("BHealth17", typeof(Texture2D)) as Texture2D;
    textures[18] = Resources.Load("BHealth18", typeof(Texture2D)) as Texture2D;
    textures[19] = Resources.Load("BHealth19", typeof(Texture2D)) as Texture2D;
    textures[20] = Resources.Load("BHealth20", typeof(Texture2D)) as Texture2D;
    textures[21] = Resources.Load("BHealth21", typeof(Texture2D)) as Texture2D;
    textures[22] = Resources.Load("BHealth22", typeof(Texture2D)) as Texture2D;
    textures[23] = Resources.Load("BHealth23", typeof(Texture2D)) as Texture2D;
    textures[24] = Resources.Load("BHealth24", typeof(Texture2D)) as Texture2D;
    textures[25] = Resources.Load("BHealth25", typeof(Texture2D)) as Texture2D;
    textures[26] = Resources.Load("BHealth26", typeof(Texture2D)) as Texture2D;
    textures[27] = Resources.Load("BHealth27", typeof(Texture2D)) as Texture2D;
    textures[maxHealth] = Resources.Load("BHealth28", typeof(Texture2D)) as Texture2D;
	}
  /// <summary>
  /// Both coroutines are started by name, so HealthNoise runs beside HealthBar. HealthIntro itself
  /// ends after one frame without waiting for the fill.
  /// </summary>
  public IEnumerator HealthIntro()
  {
    StartCoroutine("HealthBar");
    StartCoroutine("HealthNoise");
    yield return 0;
  }
  IEnumerator HealthBar()
  {
    int i = 0;
    // i runs from 0 to 27 at 0.05 seconds each, so the fill takes about 1.4 seconds. The full
    // image, index 28, is left for Update to show once intro is true.
    while (i < maxHealth)
    {
      renderer.material.mainTexture = textures[i];
      yield return new WaitForSeconds(0.05f);
      i++;
    }
    // Setting intro ends the HealthNoise loop and lets Update take over the bar.
    intro = true;
  }
  IEnumerator HealthNoise()
  {
    // Every 0.1 seconds, the loop stops what MegaMan's AudioSource is playing and plays the health
    // gain clip, so roughly 14 clips sound during the 1.4-second fill.
    while (!intro)
    {
      yield return new WaitForSeconds(0.1f);
      GameObject.Find("MegaMan").audio.Stop();
      GameObject.Find("MegaMan").audio.PlayOneShot(Resources.Load("Sounds/megaman_healthgain") as AudioClip);
    }
  }
	// Update is called once per frame
	void Update () {
    // Also returns once the Boomer Enemy is destroyed, because a destroyed Unity object tests as
    // false.
    if(!Boomer || !intro)
		{	
			return;
		};
	  health = Boomer.health;
    
    // Each case n shows textures[n]. A health outside 0 to 28, for example -2 or 30, matches no
    // case and leaves the previous image on screen.
    switch(health)
    {
      case(0):
        renderer.material.mainTexture = textures[0];
        break;
      case(1):
        renderer.material.mainTexture = textures[1];
        break;
      case(2):
        renderer.material.mainTexture = textures[2];
        break;
      case(3):
			renderer.material.mainTexture = textures[3];
        break;
      case(4):
			renderer.material.mainTexture = textures[4];
        break;
      case(5): renderer.material.mainTexture = textures[5];
        break;
      case(6):
			renderer.material.mainTexture = textures[6];
        break;
      case(7):
			renderer.material.mainTexture = textures[7];
        break;
      case(8):
			renderer.material.mainTexture = textures[8];
        break;
      case(9):
			renderer.material.mainTexture = textures[9];
        break;
      case(10):
			renderer.material.mainTexture = textures[10];
        break;
      case(11):
			renderer.material.mainTexture = textures[11];
        break;
      case(12):
			renderer.material.mainTexture = textures[12];
        break;
      case(13):
			renderer.material.mainTexture = textures[13];
        break;
      case(14):
			renderer.material.mainTexture = textures[14];
        break;
      case(15):
			renderer.material.mainTexture = textures[15];
        break;
			case(16):
			renderer.material.mainTexture = textures[16];
        break;
			case(17):
			renderer.material.mainTexture = textures[17];
        break;
			case(18):
			renderer.material.mainTexture = textures[18];
        break;
			case(19):
			renderer.material.mainTexture = textures[19];
        break;
			case(20):
			renderer.material.mainTexture = textures[20];
        break;
			case(21):
			renderer.material.mainTexture = textures[21];
        break;
			case(22):
			renderer.material.mainTexture = textures[22];
        break;
			case(23):
			renderer.material.mainTexture = textures[23];
        break;
			case(24):
			renderer.material.mainTexture = textures[24];
        break;
			case(25):
			renderer.material.mainTexture = textures[25];
        break;
			case(26):
			renderer.material.mainTexture = textures[26];
        break;
			case(27):
			renderer.material.mainTexture = textures[27];
        break;
			case(28):
			renderer.material.mainTexture = textures[maxHealth];
        break;
		
    }
	}

  
}
