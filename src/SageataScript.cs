/*
 * Damages the player by the value set through SetValAttack when the projectile enters a trigger
 * tagged Player or CrystalHit, then destroys itself.
 */
using UnityEngine;

public class SageataScript : MonoBehaviour {
    private PlayerInfomationLevel Player;
    private Transform target;
    private int valAttack;

    void Start() {
        target = GameObject.FindWithTag("Player").transform;

        if (target != null) {
            Player = target.GetComponent<PlayerInfomationLevel>();

        }
    }
    public void OnTriggerEnter(Collider other) {
        if (other.tag == "Player" || other.tag == "CrystalHit") {
            // A CrystalHit hit also damages the PlayerInfomationLevel found at Start.
            Player.PlayerLovit(valAttack);
            Destroy(gameObject);
        }
        

    }

    public void SetValAttack(int val) {
        valAttack = val;
    }
}
