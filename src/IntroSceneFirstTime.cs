/*
 * On every enable and disable, gc is instantiated if GameController.instance is null. The third
 * button's animator is then activated when the controller's player string is non-empty, and the
 * first button's otherwise.
 */
using UnityEngine;

public class IntroSceneFirstTime : MonoBehaviour {

	[SerializeField]
	private GameObject b1,b2,b3,b4;

	[SerializeField]
	private GameObject puncte,gc;

	private Animator a1,a2,a3;

	void OnDisable(){

		Debug.Log ("Deactivate");
		FuctieSwitch ();

	}

	void OnEnable(){
		Debug.Log ("Enable");
		FuctieSwitch();
	}

	private void FuctieSwitch(){
		if (GameController.instance == null) {
			Instantiate (gc);
		}


		a1 = b1.GetComponent<Animator> ();
		a2 = b2.GetComponent<Animator> ();
		a3 = b3.GetComponent<Animator> ();


		if (!GameController.instance.player.Equals (string.Empty)) {
			a3.SetBool ("Activate",true);
		} else {
			a1.SetBool ("Activate",true);
		}
	}


}
