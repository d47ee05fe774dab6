using UnityEngine;

/// <summary>
/// Pickup that sets a global attack bonus for a limited time, then removes itself.
/// </summary>
public class IncreaseAttackScript : MonoBehaviour {

	private bool colidWithPlayer;

	private ParticleSystem ps;

	private PlayerInfomationLevel pil;

	// The latest pickup owns the bonus; an earlier one's timer leaves it in place.
	private static IncreaseAttackScript latestPickup;

	public int value = 50;
	public int time = 15; 

	void Awake() {
		ps = GetComponent<ParticleSystem>();
	}

	void OnTriggerEnter(Collider other) {
		// colidWithPlayer stops a second trigger from restarting the timer.
		if (other.tag.Equals ("Player") && !colidWithPlayer) {
			pil = other.GetComponent<PlayerInfomationLevel> ();
			pil.PlayIncreaseAttackAnimation (time);
			colidWithPlayer = true;
			GameController.instance.increaseAttackValue = value;
			latestPickup = this;
			StartCoroutine (DeActivateIncreaseAttack ());

			//opreste pamaticle system la contactul cu jucatorul
			Destroy (ps);
		}
	}

	System.Collections.IEnumerator DeActivateIncreaseAttack()
	{
		yield return new WaitForSeconds (time);
		if (latestPickup == this)
			GameController.instance.increaseAttackValue = 0;
		Destroy (gameObject);
	}
}
