using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Steps the Image through the frames, one each frameTime. Past the last frame it starts again
/// only while isLoop is set; otherwise it stays on the last frame.
/// </summary>
public class SpriteAnimation : MonoBehaviour
{
    public Sprite[] frames;

    public float frameTime;

    public bool isLoop;

    private int frame;

    private float timer;

    public void animateSpriteFunc()
    {
        frame = 0;
        timer = 0;
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer < frameTime || (frame == frames.Length - 1 && !isLoop)) return;
        timer = 0;
        frame = (frame + 1) % frames.Length;
        GetComponent<Image>().sprite = frames[frame];
    }
}
