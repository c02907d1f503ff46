using UnityEngine;

/// <summary>
/// Plays the music, the looping engine and the effects on its own sources; the first instance wins
/// and is kept across levels. The music and effects switches are saved in PlayerPrefs.
/// </summary>
public class SoundManager : MonoBehaviour {
	
	public enum EngineSoundEffect {
		Turbo,
		Finish,
		Win,
		Beep,
	}
	
	public static SoundManager instance = null;
	
	public AudioClip musicClip;
	public AudioClip engineClip;
	/// <summary>
	/// Menu effects by index: 0 buy, 2 install.
	/// </summary>
	public AudioClip[] menuSoundEffects;
	/// <summary>
	/// One clip for each EngineSoundEffect, in its order.
	/// </summary>
	public AudioClip[] engineSoundEffects;
	
	/// <summary>
	/// A fade takes 1 / fadeSpeed seconds: 4.0 gives a quarter second, as FadeManager's does.
	/// </summary>
	public float fadeSpeed = 4.0f;
	
	AudioSource musicSource;
	AudioSource engineSource;
	AudioSource effectsSource;
	
	float musicTargetVolume;
	float engineTargetVolume;
	
	public bool musicEnabled {
		get {
			return PlayerPrefs.GetInt("Music Enabled", 1) == 1;
		}
		set {
			PlayerPrefs.SetInt("Music Enabled", value ? 1 : 0);
			PlayerPrefs.Save();
			musicSource.mute = !value;
		}
	}
	
	/// <summary>
	/// Mutes the engine as well as the effects.
	/// </summary>
	public bool soundFxEnabled {
		get {
			return PlayerPrefs.GetInt("Sound FX Enabled", 1) == 1;
		}
		set {
			PlayerPrefs.SetInt("Sound FX Enabled", value ? 1 : 0);
			PlayerPrefs.Save();
			engineSource.mute = !value;
			effectsSource.mute = !value;
		}
	}
	
	void Awake() {
		if(instance == null) {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		} else {
			Destroy (this.gameObject);
			return;
		}
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.clip = musicClip;
		musicSource.loop = true;
		musicSource.mute = !musicEnabled;
		
		engineSource = gameObject.AddComponent<AudioSource>();
		engineSource.clip = engineClip;
		engineSource.loop = true;
		engineSource.mute = !soundFxEnabled;
		
		effectsSource = gameObject.AddComponent<AudioSource>();
		effectsSource.mute = !soundFxEnabled;
	}
	
	void Start() {
		// The level the game starts on gets no OnLevelWasLoaded, so FadeManager does not start the
		// menu music there.
		if(Application.loadedLevel == 0) {
			FadeInMusic();
		}
	}
	
	void Update() {
		StepVolume(musicSource, musicTargetVolume);
		StepVolume(engineSource, engineTargetVolume);
	}
	
	void StepVolume(AudioSource source, float targetVolume) {
		float step = Time.deltaTime * fadeSpeed;
		source.volume = Mathf.Clamp(targetVolume, source.volume - step, source.volume + step);
		// A source is stopped once it has faded out.
		if(source.volume == 0f && targetVolume == 0f && source.isPlaying) {
			source.Stop();
		}
	}
	
	void StartSource(AudioSource source) {
		if(!source.isPlaying) {
			source.volume = 0f;
			source.Play();
		}
	}
	
	public void FadeInMusic() {
		StartSource(musicSource);
		musicTargetVolume = 1f;
	}
	
	public void FadeOutMusic() {
		musicTargetVolume = 0f;
	}
	
	public void FadeInEngine() {
		StartSource(engineSource);
		engineTargetVolume = 1f;
	}
	
	public void FadeOutEngine() {
		engineTargetVolume = 0f;
	}
	
	/// <summary>
	/// Idle plays the engine at pitch 1, TruckManager's top of 6000 RPM at pitch 2.
	/// </summary>
	public void PlayEngineAtRpm(float rpm) {
		engineSource.pitch = 1f + rpm / 6000f;
	}
	
	public void PlaySoundEffect(int effectIndex) {
		if(soundFxEnabled) {
			effectsSource.PlayOneShot(menuSoundEffects[effectIndex]);
		}
	}
	
	public void PlaySoundEffect(EngineSoundEffect effect) {
		if(soundFxEnabled) {
			effectsSource.PlayOneShot(engineSoundEffects[(int)effect]);
		}
	}
}
