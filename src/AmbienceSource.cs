/*
 * Wraps an AudioSource it adds to its own GameObject, looping one clip and moving the level toward
 * a target volume by a fixed step each frame. Play starts at zero and fades up, FadeToVolume and
 * the Volume setter set a new target, and Update walks the level toward it. Playback ignores the
 * AudioListener volume.
 */
using UnityEngine;
  
public class AmbienceSource : MonoBehaviour {

	public enum FadeState {
		None,
		FadingIn,
		FadingOut
	}
	public enum PlayState{
		Stopped,
		Playing
	}
	
	
	private AudioSource audioSource;
	private FadeState fadeState;
	private PlayState playState;
	private float volume;
	/// <summary>
	/// Step added to or taken from the level once per frame; FadeToCurrentVolume recomputes it.
	/// </summary>
	private float fadeSpeed = 2.0f;

	// The clip of this source
	public AudioClip Clip{
		get{
			return audioSource.clip;
		}
		set{
			if(audioSource!=null){
				audioSource.clip = value;
			}
		}
	}

	// The volume of this source
	public float Volume{
		get{
			return volume;
		}
		set{
			volume = value;

			// While playing, a new volume is applied at once rather than faded.
			if(audioSource!=null && playState == PlayState.Playing){
				FadeToCurrentVolume(0f);
			}
		}
	}
	
	// Plays the source
	public void Play(float fadeInTimeSeconds = 2.0f){
		if(audioSource != null && playState == PlayState.Stopped){
			audioSource.volume = 0.0f;
			audioSource.ignoreListenerVolume = true;
			audioSource.Play();

			playState = PlayState.Playing;
			FadeToCurrentVolume(fadeInTimeSeconds);
		}
	}

	// Fade to the given volume
	public void FadeToVolume(float volume, float fadeInTimeSeconds = 2.0f){
		this.volume = volume;
		FadeToCurrentVolume(fadeInTimeSeconds);
	}

	// Stops the source
	public void Stop(){
		if(audioSource!=null && playState == PlayState.Playing){
			audioSource.Stop();

			playState = PlayState.Stopped;
		}		
	}
	

	private void Awake(){
		volume = 0.0f;
		
		audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.volume = 0.0f;
		audioSource.loop = true;
		audioSource.bypassEffects = true;
		audioSource.bypassListenerEffects = true;
		audioSource.bypassReverbZones = true;
	}
	
	private void Update() {
		switch(fadeState){
			case FadeState.FadingIn:
				// The level stops at the target, so a fade never overshoots it.
				audioSource.volume += fadeSpeed;
				if(audioSource.volume>=volume){
					fadeState = FadeState.None;
					audioSource.volume = volume;
				}
				break;
			case FadeState.FadingOut:
				audioSource.volume -= fadeSpeed;
				if(audioSource.volume<=volume){
					fadeState = FadeState.None;
					audioSource.volume = volume;
				}
				break;
		}
	}

	private void FadeToCurrentVolume(float fadeInTimeSeconds = 2.0f){
		if(fadeInTimeSeconds == 0){
			if(audioSource != null){
				audioSource.volume = this.Volume;
			}
		}
		else{
			// Equals the gap times this frame's deltaTime over the fade time: from 0 to 0.8 over 2
			// s at deltaTime 0.02 the step is 0.8 / 2 / 50 = 0.008, about 100 frames. When a fade
			// is already running, only its speed changes, not its direction.
			fadeSpeed = Mathf.Abs(this.Volume - audioSource.volume) / fadeInTimeSeconds / (1.0f/Time.deltaTime);

			if(audioSource!=null && fadeState == FadeState.None){
				if(audioSource.volume<=volume){
					fadeState = FadeState.FadingIn;
				}
				else{
					fadeState = FadeState.FadingOut;
				}
			}
		}
	}

}
