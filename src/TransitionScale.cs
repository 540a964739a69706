using UnityEngine;

/// <summary>
/// Scales the object from its start scale to its end scale over the duration.
/// </summary>
public class TransitionScale : MonoBehaviour
{
    public Vector3 startScale, endScale;

    public float duration;

    private float elapsed = float.MaxValue;

    public void playForward()
    {
        elapsed = 0;
    }

    void Update()
    {
        if (elapsed >= duration) return;
        elapsed += Time.deltaTime;
        transform.localScale = Vector3.Lerp(startScale, endScale, elapsed / duration);
    }
}
