/*
 * Plays one-shot clips for the invincibility, attack-increase and defence-increase effects through
 * a single AudioSource; PlayOneShot lets clips overlap instead of replacing one another.
 */
using UnityEngine;

public class SpheresAudio : MonoBehaviour
{
    [SerializeField]
    AudioSource audioSource;
    [SerializeField]
    AudioClip invincible;
    [SerializeField]
    AudioClip increaseAttack;
    [SerializeField]
    AudioClip increaseDefence;

    public void PlayInvincible()
    {
        audioSource.PlayOneShot(invincible);
    }
    public void PlayIncreaseAttack()
    {
        audioSource.PlayOneShot(increaseAttack);
    }
    public void PlayIncreaseDefence()
    {
        audioSource.PlayOneShot(increaseDefence);
    }

}
