using UnityEngine;

/// <summary>
/// Pickup that sets a global defence bonus for a limited time, then removes itself.
/// </summary>
public class IncreaseDefenceScript : MonoBehaviour {

	private bool colidWithPlayer;

	private ParticleSystem ps;

	private PlayerInfomationLevel pil;

	// The latest pickup owns the bonus; an earlier one's timer leaves it in place.
	private static IncreaseDefenceScript latestPickup;

	public int value = 50;
	public int time = 15; 

	void Awake() {
		ps = GetComponent<ParticleSystem>();
	}

	void OnTriggerEnter(Collider other) {
		// colidWithPlayer stops a second trigger from restarting the timer.
		if (other.tag.Equals ("Player") && !colidWithPlayer) {
			pil = other.GetComponent<PlayerInfomationLevel> ();
			pil.PlayIncreaseDefenceAnimation (time);
			colidWithPlayer = true;
			GameController.instance.increaseDefenceValue = value;
			latestPickup = this;
			StartCoroutine (DeActivateIncreaseDefence ());

			//opreste pamaticle system la contactul cu jucatorul
			Destroy (ps);
		}
	}
	
	System.Collections.IEnumerator DeActivateIncreaseDefence()
	{
		yield return new WaitForSeconds (time);
		if (latestPickup == this)
			GameController.instance.increaseDefenceValue = 0;
		Destroy (gameObject);
	}
}
