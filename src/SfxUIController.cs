using UnityEngine;

public class SfxUIController : MonoBehaviour
{
    // One clip per SfxUI value, in its order.
    public AudioClip[] sfxClips;

    private void Awake()
    {
        StationInjector.the.SetObject(this);
    }

    public void PlaySound(SfxUI sfxUI)
    {
        GetComponent<AudioSource>().PlayOneShot(sfxClips[(int)sfxUI]);
    }
}
