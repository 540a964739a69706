using UnityEngine;

/// <summary>
/// The make-up choices: the right cheek's blush sprites, picked by the saved "Blush" choice.
/// </summary>
public class MakeUpScript : MonoBehaviour
{
    public static MakeUpScript instance;

    public Sprite[] BlushRight;

    void Awake()
    {
        instance = this;
    }
}
