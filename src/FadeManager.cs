/*
 * A persistent singleton that covers the screen with a black overlay and a "Loading..." label
 * while scenes change. It fades the overlay in before loading and out afterwards, and fades music
 * in scene 0 or engine sound elsewhere through SoundManager. SwitchLevel starts the fade-out,
 * which loads the scene once the overlay is opaque. OnLevelWasLoaded then runs the fade-in, which
 * clears the fading flag.
 */
using UnityEngine;
using System.Collections;

public class FadeManager : MonoBehaviour {
	
	public static FadeManager instance = null;
	
	public Font loadingFont;
	
	public float fadeSpeed = 4.0f;
	
	/// <summary>
	/// Maps fade progress from 0 to 1 onto overlay alpha.
	/// </summary>
	public AnimationCurve fadeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
	
	bool fading = false;
	public bool isFading { get { return fading; } }

	Color fadeColour = Color.white;

	Texture2D blackPixel;

	void Awake() {
		if(instance == null) {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		} else {
			Destroy (this.gameObject);
			return;
		}
		blackPixel = new Texture2D(1, 1);
		blackPixel.SetPixel(0, 0, Color.black);
		blackPixel.Apply();
	}
	
	void OnGUI() {
		if(fading) {
			GUI.color = fadeColour;
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), blackPixel);
			
			GUI.skin.label.font = loadingFont;
			// Label size is a tenth of screen height, so 1080 pixels gives 108.
			GUI.skin.label.fontSize = (int)(Screen.height / 10.0f);
			GUI.Label(new Rect(50.0f, 50.0f, 600.0f, 600.0f), "Loading...");
		}

		}
	
	/// <summary>
	/// Picks the sound by the scene just loaded, while SwitchLevel picks by the scene being left.
	/// </summary>
	void OnLevelWasLoaded() {
		StartCoroutine("DoFadeInFromLevelSwitch");
		if(Application.loadedLevel == 0) {
			SoundManager.instance.FadeInMusic();
		}
		else {
			SoundManager.instance.FadeInEngine();
		}
	}
	
	public void SwitchLevel(int newLevelId) {
		// Ignored while a fade runs, so a second call cannot queue another load.
		if(!fading) {
			StartCoroutine("DoFadeOutToLevel", newLevelId);
			if(Application.loadedLevel == 0) {
				SoundManager.instance.FadeOutMusic();
			}
			else {
				SoundManager.instance.FadeOutEngine();
			}
		} 
	}
	
	IEnumerator DoFadeOutToLevel(int newLevelId) {
		fading = true;
		
		float timeCount = 0.0f;
		
		while(timeCount < 1.0f) {
			fadeColour.a = fadeCurve.Evaluate(timeCount);
			// With fadeSpeed 4, progress goes from 0 to 1 in about a quarter second.
			timeCount += Time.deltaTime * fadeSpeed;
			
			yield return new WaitForEndOfFrame();
		}	
		fadeColour.a = 1.0f;
		// The extra frames let the fully opaque overlay be drawn before the load.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Application.LoadLevel(newLevelId);
	}
	
	IEnumerator DoFadeInFromLevelSwitch() {
		StopCoroutine("DoFadeOutToLevel");
		float timeCount = 1.0f;
		
		while(timeCount > 0.0f) {
			fadeColour.a = fadeCurve.Evaluate(timeCount);
			timeCount -= Time.deltaTime * fadeSpeed;
			
			yield return new WaitForEndOfFrame();
		}
		fadeColour.a = 0.0f;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		fading = false;
	}
}
