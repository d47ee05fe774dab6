using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slides the object along a push vector for up to 0.5 seconds or 3 units, then moves it back by a
/// fifth of that vector after 0.6 seconds.
/// </summary>
public class KnockbackSkeleton : MonoBehaviour
{
    private Vector3 currentPosition;
    private Vector3 pushVector;
    private int n;
    private bool push;
    private bool aExpiratTimpul;
    private IEnumerator timer;

    // Update is called once per frame
    void Update()
    {
        if (push)
        {
            if (Vector3.Distance(transform.position, currentPosition) <= 3 && !aExpiratTimpul)
            {
                // The step is per frame with no delta time, so the distance covered depends on
                // frame rate.
                transform.position += pushVector * .07f;
            }

            else
            {
                push = false;
                StartCoroutine(Deblocare(0.6f, pushVector * .2f));
            }
        }
    }

    IEnumerator Deblocare(float val, Vector3 target)
    {
        yield return new WaitForSeconds(val);

        transform.position -= target;
    }

    IEnumerator AExpiratTimpul(float val)
    {
        yield return new WaitForSeconds(val);

        aExpiratTimpul = true;
    }

    /// <summary>
    /// A new push restarts the distance origin and the timer, so an earlier push's timer cannot
    /// end this push early.
    /// </summary>
    public void PushBack(Vector3 vector)
    {
        currentPosition = transform.position;
        pushVector = vector;
        n = 0;

        push = true;
        aExpiratTimpul = false;

        if (timer != null)
            StopCoroutine(timer);
        timer = AExpiratTimpul(.5f);
        StartCoroutine(timer);
    }
}
