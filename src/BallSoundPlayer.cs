/*
 * Thin wrapper that swaps, plays and stops the clip on this object's AudioSource.
 */
using UnityEngine;

public class BallSoundPlayer : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    public void ChangeSound(AudioClip audioClip)
    {
        audio.clip = audioClip;
    }
    
    public void PlaySound()
    {
        audio.Play();
    }

    public void StopSound()
    {
        audio.Stop();
    }
}
