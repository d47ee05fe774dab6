/*
 * Fires a Sageata projectile from Emitter with a forward force when Trage is called. The
 * projectile gets the attack value of this object's SkeletonController, or of its OrkController
 * when there is no skeleton.
 */
using UnityEngine;

public class SageataEmitter : MonoBehaviour {

    public GameObject Sageata;
    public GameObject Emitter;
    public float Force;

    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip audioClip;

    // Use this for initialization
    void Awake() {
        sk = GetComponent<SkeletonController>();
        if (sk == null) {
            ok = GetComponent<OrkController>();
        }
    }

    SkeletonController sk;
    OrkController ok;
    public void Trage() {
        GameObject sag;
        // The projectile spawns as a child of Emitter, but the force uses this object's forward
        // direction.
        sag = Instantiate(Sageata, Emitter.transform);
        // Stays 0 when neither controller is present.
        int val = 0;
        if (sk != null) {
            val = sk.GetAttackValue();
        } else if (ok != null) {
            val = ok.GetAttackValue();
        }
        sag.GetComponent<SageataScript>().SetValAttack(val);
        sag.GetComponent<Rigidbody>().AddForce(transform.forward * Force);
        // Removed after 1.5 s even if it hits nothing.
        Destroy(sag, 1.5f);
        PlayAudioArrow();

    }

    void PlayAudioArrow() {
        audioSource.PlayOneShot(audioClip);
    }

}
