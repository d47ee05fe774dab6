/*
 * Each frame, even in the editor, matches particle start size to the lossy scale length.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleParticles : MonoBehaviour {


    void Update()
    {
        GetComponent<ParticleSystem>().startSize = transform.lossyScale.magnitude;
    }
}
