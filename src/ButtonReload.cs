/*
 * Restarts play by loading the currently loaded scene again by index.
 */
using UnityEngine;

public class ButtonReload : MonoBehaviour {
	public void ReloadGame(){
		Application.LoadLevel (Application.loadedLevel);
	}
}
