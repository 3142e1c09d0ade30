using UnityEngine;
using System.Collections;

/// <summary>
/// Attach to a camera; hides fade layers from it and draws fade cameras' render textures over the
/// screen with OnGUI at a changing alpha.
/// </summary>
public class ObjectFader : MonoBehaviour
{
  private Camera fadeOutCam;
  private Camera fadeInCam;

  private Texture fadeOutTex;
  private Texture fadeInTex;
  private float fadeOutAlpha = 1.0f;
  private float fadeInAlpha = 1.0f;
  private bool effects = true;
  
  /// <summary>
  /// Without these masks the main camera would also draw faded objects at full opacity, hiding the
  /// fade.
  /// </summary>
  void Start()
  {
    // Ignore fade layers when viewed by this camera
    GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("FadeOut"));
    GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("FadeIn"));
    GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("Faded"));
  }
  //Calling this function starts the fadeOut and fadeIn Coroutines
  public void FadeOut(GameObject objectToFade, float fadeTime)
  {
    StartCoroutine(FadeOutObject(objectToFade, fadeTime));
  }

  public void FadeIn(GameObject objectToFade, float fadeTime)
  {
    StartCoroutine(FadeInObject(objectToFade, fadeTime));
  }

  //Fades an object out of the scene
  public IEnumerator FadeOutObject(GameObject objectToFade, float fadeTime)
  {
    SetChildrensLayer(objectToFade.transform, "FadeOut");

    //Wait until fade is complete before deactivating
    yield return StartCoroutine(Fade(fadeTime, objectToFade.layer, false));

    // Objects end on the "Faded" layer, which no camera here renders, so they stay hidden.
    SetChildrensLayer(objectToFade.transform, "Faded");
  }

  //Fades an object into the scene
  public IEnumerator FadeInObject(GameObject objectToFade, float fadeTime)
  {
    SetChildrensLayer(objectToFade.transform, "FadeIn");

    //Wait until fade is complete before deactivating fade camera and makeing object visable
    yield return StartCoroutine(Fade(fadeTime, objectToFade.layer, true));

    // Back on "Default" so the main camera renders the object again.
    SetChildrensLayer(objectToFade.transform, "Default");
  }

  /// <summary>
  /// The layer argument is not read; the fade camera renders whatever is on the "FadeIn" or
  /// "FadeOut" layer.
  /// </summary>
  protected IEnumerator Fade(float fadeTime, int layer, bool fadeIn)
  {
    Camera mainCamera = GetComponent<Camera>();
    Camera fadeCamera;
   
    RenderTexture renderTex;

    //Check if current fade will be in or will be out    
    if(fadeIn)
    {
      fadeCamera = CreateCamera("FadeIn");

      // One new render texture per fade at screen size with a 24-bit depth buffer, released when
      // the fade ends.
      renderTex = new RenderTexture(Screen.width, Screen.height, 24);
      fadeCamera.targetTexture = renderTex;
      // OnGUI draws whichever texture is stored here, so only the latest fade of each kind is
      // shown.
      fadeInTex = fadeCamera.targetTexture;
   
      fadeCamera.enabled = true;
    }
    else
    {
      fadeCamera = CreateCamera("FadeOut");

      renderTex = new RenderTexture(Screen.width, Screen.height, 24);
      fadeCamera.targetTexture = renderTex;
      fadeOutTex = fadeCamera.targetTexture;

      fadeCamera.enabled = true;
    }


    //Fades camera's screen text alpha over the fadeTime variable passed in by the FadeOut/FadeIn functions
    yield return StartCoroutine(AlphaTimer(fadeTime, fadeIn));
   
    //Disable the fade camera 
    fadeCamera.targetTexture = null;
    renderTex.Release();

    fadeCamera.enabled = false;
    Destroy(fadeCamera.gameObject);    
  }

  //Fades the screen texture's alpha over time (Tells this.Fade() when to stop fadeing)
  IEnumerator AlphaTimer(float fadeTime, bool fadeIn)
  {
    //Change screen alpha over time
    //Fade in
    float rate = 1.0f / fadeTime;

    if (fadeIn)
    {
      fadeInAlpha = 0.0f;

      while (fadeInAlpha < 1.0f)
      {
        // Yielding before the step shows the starting alpha for at least one frame.
        yield return 0;
        fadeInAlpha += Time.deltaTime * rate;
      }
      // Alpha returns to 0 after the fade in, so the texture is not drawn visibly once the object
      // is back on "Default".
      fadeInAlpha = 0.0f;
    }
    //Fade out
    else
    {
      fadeOutAlpha = 1.0f;

      while (fadeOutAlpha > 0.0f)
      {
        yield return 0;
        fadeOutAlpha -= Time.deltaTime * rate;
      }
      fadeOutAlpha = 0.0f;
    }
  }
  
  /// <summary>
  /// Recursive: every descendant gets the layer, since each camera only renders the layer it masks
  /// for.
  /// </summary>
  void SetChildrensLayer(Transform t, string layerName)
  {
    t.gameObject.layer = LayerMask.NameToLayer(layerName);

    //Exit if there are no children
    if (t.childCount == 0)
      return;

    foreach (Transform child in t)
    {
      t.gameObject.layer = LayerMask.NameToLayer(layerName);
      SetChildrensLayer(child, layerName);
    }
  }

  //Creates a camera used for a fad eifect
  Camera CreateCamera(string cameraName)
  {
    GameObject camGO = new GameObject(cameraName);
    camGO.transform.position = transform.position;
    camGO.transform.rotation = transform.rotation;
    camGO.transform.parent = transform;

    Camera cam = camGO.AddComponent<Camera>();
    // Renders only the layer matching its own name, so it captures just the object being faded.
    cam.cullingMask = 1 << LayerMask.NameToLayer(cameraName);
    // Matches the main camera's clip planes and field of view so the overlay lines up with the
    // scene.
    cam.nearClipPlane = GetComponent<Camera>().nearClipPlane;
    cam.farClipPlane = GetComponent<Camera>().farClipPlane;
    cam.fieldOfView = GetComponent<Camera>().fieldOfView;

    cam.enabled = false;

    return cam;
  }

  void OnGUI()
  {
    //Mask for the fade out effect.
    //==============
    if (fadeOutTex)
    {
      GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, fadeOutAlpha);
      GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTex);
    }
    //Mask for the fade in effect.
    //==============
    if (fadeInTex)
    {
      GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, fadeInAlpha);
      GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeInTex);
    }
  }
}
