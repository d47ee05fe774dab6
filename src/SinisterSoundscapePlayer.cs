/*
 * Mixes four looping ambience layers, each played through its own AmbienceSource at layer value
 * times AmbiencesMasterVolume, with one-shot music and event cues played on AudioSources added to
 * this GameObject. Update compares the inspector fields with copies kept from the last frame and
 * pushes any change to the sources. Cue sources are kept in two lists and destroyed when their
 * clip ends or a fade-out finishes. Only one music cue counts as CurrentMusic; a new one
 * crossfades with it, and when it is removed a random cue can be scheduled again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SinisterSoundscapePlayer : MonoBehaviour{
	
	[Header("REAL-TIME PARAMETERS")]
	[Range(0.0f, 1.0f)]
	public float AmbiencesMasterVolume = 1.0f;
	[Range(0.0f, 1.0f)]
	public float Basic = 0.8f;
	[Range(0.0f, 1.0f)]
	public float Presences = 0.4f;
	[Range(0.0f, 1.0f)]
	public float Noises = 0.3f;
	[Range(0.0f, 1.0f)]
	public float Drama = 0.2f;
	[Space(10)]
	[Range(0.0f, 1.0f)]
	public float MusicCuesVolume = 0.5f;
	public bool StartMusicCuesRandomly;
	/// <summary>
	/// Wait bounds for random music cues; the upper bound is exclusive, so 5 and 60 give a wait
	/// from 5 to 59 whole seconds.
	/// </summary>
	public int minRandomSeconds = 5;
	public int maxRandomSeconds = 60;
	[Space(10)]
	[Range(0.0f, 1.0f)]
	public float EventsCuesVolume = 0.6f;
	[Range(0, 10.0f)]
	public float FadeInTimeSeconds = 2.0f;

	/// <summary>
	/// Copies from the last frame; Update reacts only when a field differs from its copy.
	/// </summary>
	private float basic_prev;
	private float presences_prev;
	private float noises_prev;
	private float drama_prev;
    
    [Header("AMBIENCES CLIPS SETTINGS")]
    [Space(20)]
	public AudioClip BasicLoop;
	public AudioClip PresencesLoop;
	public AudioClip NoisesLoop;
	public AudioClip DramaLoop;
	
	[Header("CUES CLIPS SETTINGS")]
	[Space(30)]
	public List<AudioClip> MusicCues;
	[Space(30)]
	public List<AudioClip> EventsCues;

	
	[HideInInspector]
	public AudioSource CurrentMusic;
	
	private AmbienceSource basicAmbienceSource;
	private AmbienceSource presencesAmbienceSource;
	private AmbienceSource noisesAmbienceSource;
	private AmbienceSource dramaAmbienceSource;
	
	private List<AudioSource> cueMusicSources;
	private List<AudioSource> cueEventsSources;
	
	private float ambiencesMasterVolume_prev;
	private float musicCuesVolume_prev;
	private float eventsCuesVolume_prev;
	private bool startMusicCuesRandomly_prev;
	private IEnumerator randomMusicCueRoutine;
	private IEnumerator currentMusicFadeInRoutine;
	
	// Plays a cue with a specified id. The format of the cue id is 'type''index'.
	// 'type' can be 'event' or 'music'
	// 'index' is a number that specifies the index of the item in the respective list.
	// example: event2 (the 3rd event in the 'Events' list)
	// example: music0 (the 1st music in the 'Music' list)
	public void PlayCue(string id){
		string type = "music";
		AudioClip clip = null;
		AudioSource source = null;
		
		// Any id whose first five characters are not "event" is taken as music, and the rest is
		// parsed as the list index. An id under five characters, a non-numeric rest or an index
		// outside the list throws.
		if(id.Substring(0,5) == "event"){
			type = "event";
			clip = EventsCues[int.Parse(id.Substring(5))];
		}
		else{
			type = "music";
			clip = MusicCues[int.Parse(id.Substring(5))];
		}
		
		if(type == "event" && clip!=null){
			cueEventsSources.Add(gameObject.AddComponent<AudioSource>());
			source = cueEventsSources[cueEventsSources.Count - 1];
			source.clip = clip;
			source.ignoreListenerVolume = true;
			source.volume = EventsCuesVolume;
			source.Play();

			if(source!=null){
				float clipLength = clip.length;
				StartCoroutine(RemoveAudioSourceWhenCompleted(clipLength, source, "event"));
			}
		}

		if(type == "music" && clip!=null){
			// A pending random cue is stopped so it cannot start on top of this one.
			if(randomMusicCueRoutine!=null){
				StopCoroutine(randomMusicCueRoutine);
			}

			cueMusicSources.Add(gameObject.AddComponent<AudioSource>());
			source = cueMusicSources[cueMusicSources.Count - 1];
			source.clip = clip;
			source.ignoreListenerVolume = true;
			source.Play();

			// Crossfade: the new source starts silent and fades up while the old CurrentMusic
			// fades out and is removed. The old fade-in is stopped first, as it belongs to the
			// source now fading out and would keep raising it.
			if(CurrentMusic!=null){
				source.volume = 0.0f;
				
				if(currentMusicFadeInRoutine!=null){
					StopCoroutine(currentMusicFadeInRoutine);
				}

				StartCoroutine(FadeOutAndRemoveSource(CurrentMusic, "music"));
				currentMusicFadeInRoutine = FadeInSource(source);
				StartCoroutine(currentMusicFadeInRoutine);
			}
			else{
				source.volume = MusicCuesVolume;
			}

			CurrentMusic = source;

			// When the clip ends its source is removed; if a crossfade or StopCurrentMusic has
			// already destroyed it, that removal does nothing.
			if(source!=null){
				float clipLength = clip.length;
				StartCoroutine(RemoveAudioSourceWhenCompleted(clipLength, source, "music"));
			}
		}
	}

	// Stops the current music
	public void StopCurrentMusic(bool fade = true){
		if(CurrentMusic!=null){
			if(fade){
				StartCoroutine(FadeOutAndRemoveSource(CurrentMusic, "music"));
			}
			else{
				// Without fading, the source is stopped and destroyed at once.
				CurrentMusic.Stop();
				RemoveAudioSource(CurrentMusic, "music");
			}
		}
	}
	
	private void Awake(){
		
		ambiencesMasterVolume_prev = AmbiencesMasterVolume;
		startMusicCuesRandomly_prev = StartMusicCuesRandomly;


		basic_prev = Basic;
		presences_prev = Presences;
		noises_prev = Noises;
		drama_prev = Drama;
		
		// AddComponent runs AmbienceSource.Awake immediately, so its AudioSource exists before
		// Clip is set.
		basicAmbienceSource = gameObject.AddComponent<AmbienceSource>();
		basicAmbienceSource.Clip = BasicLoop;

		presencesAmbienceSource = gameObject.AddComponent<AmbienceSource>();
		presencesAmbienceSource.Clip = PresencesLoop;
		
		noisesAmbienceSource = gameObject.AddComponent<AmbienceSource>();
		noisesAmbienceSource.Clip = NoisesLoop;
		
		dramaAmbienceSource = gameObject.AddComponent<AmbienceSource>();
		dramaAmbienceSource.Clip = DramaLoop;
		
		cueMusicSources = new List<AudioSource>();
		cueEventsSources = new List<AudioSource>();
	}
	
	// Use this for initialization
	void Start(){
		
		// Awake left every target at 0, so Play only sets the fade direction; FadeToVolume then
		// sets the real target and the step, such as 0.8 times 1.0 over 2 seconds.
		basicAmbienceSource.Play(FadeInTimeSeconds);
		basicAmbienceSource.FadeToVolume((Basic * AmbiencesMasterVolume), FadeInTimeSeconds);

		presencesAmbienceSource.Play(FadeInTimeSeconds);
		presencesAmbienceSource.FadeToVolume((Presences * AmbiencesMasterVolume), FadeInTimeSeconds);

		noisesAmbienceSource.Play(FadeInTimeSeconds);
		noisesAmbienceSource.FadeToVolume((Noises * AmbiencesMasterVolume), FadeInTimeSeconds);

		dramaAmbienceSource.Play(FadeInTimeSeconds);
		dramaAmbienceSource.FadeToVolume((Drama * AmbiencesMasterVolume), FadeInTimeSeconds);

		if(StartMusicCuesRandomly){
			randomMusicCueRoutine = StartRandomMusicCue();
			StartCoroutine(randomMusicCueRoutine);
		}
	}

	/// <summary>
	/// Only the ambiences stop here, and Start does not run again when the component is re-enabled.
	/// </summary>
	private void OnDisable(){
		basicAmbienceSource.Stop();
		presencesAmbienceSource.Stop();
		noisesAmbienceSource.Stop();
		dramaAmbienceSource.Stop();
	}

	// Update is called once per frame
	void Update(){

		// A master change rescales all four layers.
		if(ambiencesMasterVolume_prev != AmbiencesMasterVolume){
			ambiencesMasterVolume_prev = AmbiencesMasterVolume;

			basicAmbienceSource.Volume = (Basic * AmbiencesMasterVolume);
			presencesAmbienceSource.Volume = (Presences * AmbiencesMasterVolume);
			noisesAmbienceSource.Volume = (Noises * AmbiencesMasterVolume);
			dramaAmbienceSource.Volume = (Drama * AmbiencesMasterVolume);
		}

		if (basic_prev != Basic) {
			basic_prev = Basic;

			if (basicAmbienceSource != null) {
				basicAmbienceSource.Volume = (Basic * AmbiencesMasterVolume);
			}
		}
		if (presences_prev != Presences) {
			presences_prev = Presences;

			if (presencesAmbienceSource != null) {
				presencesAmbienceSource.Volume = (Presences * AmbiencesMasterVolume);
			}
		}
		if (noises_prev != Noises) {
			noises_prev = Noises;

			if (noisesAmbienceSource != null) {
				noisesAmbienceSource.Volume = (Noises * AmbiencesMasterVolume);
			}
		}
		if (drama_prev != Drama) {
			drama_prev = Drama;

			if (dramaAmbienceSource != null) {
				dramaAmbienceSource.Volume = (Drama * AmbiencesMasterVolume);
			}
		}
		
		// The copy starts at 0, so the first frame with a nonzero volume sets it on every music
		// source, fades included.
		if (musicCuesVolume_prev != MusicCuesVolume) {
			musicCuesVolume_prev = MusicCuesVolume;

			foreach(AudioSource source in cueMusicSources){
				source.volume = MusicCuesVolume;
			}
		}

		if (eventsCuesVolume_prev != EventsCuesVolume) {
			eventsCuesVolume_prev = EventsCuesVolume;

			foreach(AudioSource source in cueEventsSources){
				source.volume = EventsCuesVolume;
			}
		}

		if(StartMusicCuesRandomly != startMusicCuesRandomly_prev){
			startMusicCuesRandomly_prev = StartMusicCuesRandomly;

			// Turning this on starts a wait only when no music is playing; otherwise removal of
			// the current music starts it.
			if(StartMusicCuesRandomly && CurrentMusic == null){
				randomMusicCueRoutine = StartRandomMusicCue();
				StartCoroutine(randomMusicCueRoutine);
			}
			else{
				if(randomMusicCueRoutine!=null){
					StopCoroutine(randomMusicCueRoutine);
				}
			}
		}
	}
	

	// Removes the given source from its list (music or events lists)
	private void RemoveAudioSource(AudioSource source, string type = "event"){
		if(source!=null){
			// check if it's the current music
			if(source == CurrentMusic){
				CurrentMusic = null;
        
				if(StartMusicCuesRandomly){
					randomMusicCueRoutine = StartRandomMusicCue();
					StartCoroutine(randomMusicCueRoutine);
				}
			}
			
			// Unity compares a destroyed source with null as equal, so later calls with this
			// source skip the whole block.
			Destroy(source);
			
			if(type == "event"){
				cueEventsSources.Remove(source);	
			}
			else{
				cueMusicSources.Remove(source);	
			}
			
		}
	}
	
	private IEnumerator StartRandomMusicCue(float basicWaitTime = 0f){
		
		yield return new WaitForSeconds(basicWaitTime + Random.Range(minRandomSeconds, maxRandomSeconds));
		
		if(CurrentMusic == null){
			// Random.Range with ints excludes the maximum, so the index runs from 0 to Count - 1;
			// an empty list gives index 0 and PlayCue throws.
			int max = MusicCues.Count;
			string id = "music" + Random.Range(0, max);
			PlayCue(id);
		}
		
	}
	
	private IEnumerator RemoveAudioSourceWhenCompleted(float clipLength, AudioSource source, string type = "event"){
		yield return new WaitForSeconds(clipLength);
		RemoveAudioSource(source, type);
	}
	
	/// <summary>
	/// Adds 0.004 per frame, so reaching 0.5 takes 125 frames. The loop keeps holding the level
	/// while it is at or under MusicCuesVolume, ending only when the level rises above it, the
	/// source is destroyed or PlayCue stops it.
	/// </summary>
	private IEnumerator FadeInSource(AudioSource source){
		float fadeInSpeed = 0.004f;
		
		while(source != null && source.volume <= MusicCuesVolume){
			if(source.volume < MusicCuesVolume){
				source.volume += fadeInSpeed;
			}
			else{
				source.volume = MusicCuesVolume;
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Takes 0.004 per frame, so 0.5 fades out in 125 frames; at zero the source is stopped and
	/// removed, and the loop ends next frame when the destroyed source compares equal to null.
	/// </summary>
	private IEnumerator FadeOutAndRemoveSource(AudioSource source, string type = "music"){
		float fadeOutSpeed = 0.004f;
		
		while(source != null && source.volume >= 0f){
			if(source.volume > 0f){
				source.volume -= fadeOutSpeed;
			}
			else{
				source.volume = 0f;
				source.Stop();
				RemoveAudioSource(source, type);
			}
			yield return null;
		}
	}
	
}
