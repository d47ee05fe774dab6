/*
 * On the player's first trigger entry, the pickup removes its particle system, makes the player
 * invincible and plays the animation. After time seconds it reverts invincibility and destroys
 * itself.
 */
using UnityEngine;

public class InvincibleScript : MonoBehaviour {

	private bool colidWithPlayer;

	private PlayerInfomationLevel pil;

	private ParticleSystem ps;

	public int time = 5; 

	void Awake() {
		ps = GetComponent<ParticleSystem>();
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag.Equals ("Player") && !colidWithPlayer) {
			pil = other.GetComponent<PlayerInfomationLevel> ();
			colidWithPlayer = true;
			//opreste pamaticle system la contactul cu jucatorul
			Destroy (ps);
			pil.SetInvincible ();
			StartCoroutine (Deactivateinvincible ());
			pil.PlayInvincibleAnimation (time);
		}
	}

	System.Collections.IEnumerator Deactivateinvincible()
	{
		yield return new WaitForSeconds (time);
		pil.UnSetInvincible ();
		Destroy (gameObject);
	}
}
