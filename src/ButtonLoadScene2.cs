/*
 * Loads the scene at build index 1 whenever LoadScene2 is called.
 */
using UnityEngine;

public class ButtonLoadScene2 : MonoBehaviour {
	public void LoadScene2(){
		Application.LoadLevel (1);
	}
}
