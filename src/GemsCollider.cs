using UnityEngine;

public class GemsCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The attack object always lives 3 seconds; the handlers below only log contacts.
		Destroy (gameObject, 3);// distruge obiectul de atac dupa 3 secunde
	}
	
	void OnTriggerEnter(Collider other){
		Debug.Log (other.name);
	}

	void OnCollisionEnter(Collision collision){
		Debug.Log (collision.gameObject.name);
	}

}
