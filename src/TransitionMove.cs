/*
 * Moves the object between two local positions. playForward or playReverse picks the direction and
 * zeroes the clock, then each Update adds a frame's time and lerps, and the clamp lands it on the
 * end.
 */
using UnityEngine;

/// <summary>
/// Slides the object between two local positions over the duration.
/// </summary>
public class TransitionMove : MonoBehaviour
{
    public Vector3 startPosition, endPosition;

    public float duration;

    private Vector3 from, to;

    /// <summary>
    /// Starting at float.MaxValue keeps Update idle until the first play.
    /// </summary>
    private float elapsed = float.MaxValue;

    public void playForward()
    {
        Play(startPosition, endPosition);
    }

    public void playReverse()
    {
        Play(endPosition, startPosition);
    }

    void Play(Vector3 a, Vector3 b)
    {
        from = a;
        to = b;
        elapsed = 0;
    }

    void Update()
    {
        if (elapsed >= duration) return;
        elapsed += Time.deltaTime;
        transform.localPosition = Vector3.Lerp(from, to, elapsed / duration);
    }
}
