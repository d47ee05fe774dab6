using UnityEngine;
using UnityEngine.UI;

public class DemoScript : MonoBehaviour {

	[SerializeField]
	private Text currentMusicText;
	[SerializeField]
	private SinisterSoundscapePlayer soundscapePlayer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Shows the playing music cue's clip name each frame, or a dash when none is playing.
		if(currentMusicText != null && soundscapePlayer != null){
			if(soundscapePlayer.CurrentMusic != null){
				currentMusicText.text = soundscapePlayer.CurrentMusic.clip.name;
			}
			else{
				currentMusicText.text = "-";
			}
		}
	}
}
