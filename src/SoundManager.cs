/*
 * Keeps the makeover's seven clips and plays them through one shared AudioSource. Each public
 * method sets that source's clip and calls Play, so a new sound cuts off one still playing.
 */
using UnityEngine;

/// <summary>
/// Plays the makeover's sounds, each on the one-shot source.
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points to the last SoundManager added.
    /// </summary>
    public static SoundManager Instance;

    public AudioSource oneshot;

    public AudioClip hairDryer, waterSpray, scissorMove, maskRub, sparkleClick, hairPluck, pimpleRemove;

    void Awake()
    {
        Instance = this;
    }

    public void HairDryerfunc() { PlayOneShot(hairDryer); }

    public void Water_Spray() { PlayOneShot(waterSpray); }

    public void ScissorMoveFunc() { PlayOneShot(scissorMove); }

    public void Mask_Rub() { PlayOneShot(maskRub); }

    public void Sparkle_Click() { PlayOneShot(sparkleClick); }

    public void Hair_Pluck() { PlayOneShot(hairPluck); }

    public void Pimple_Remove() { PlayOneShot(pimpleRemove); }

    void PlayOneShot(AudioClip clip)
    {
        oneshot.clip = clip;
        oneshot.Play();
    }
}
