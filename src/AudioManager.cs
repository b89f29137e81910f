/*
 * Plays the clip at Audio/<name>.wav once, through one AudioSource added to this singleton's
 * object on first use.
 */
using Framework;
using UnityEngine;

public class AudioManager : SingletonBehaviour<AudioManager>
{
    public void Play(string name)
    {
        var clip = ResourceManager.inst.LoadAsset<AudioClip>($"Audio/{name}.wav");
        gameObject.GetOrAddComponent<AudioSource>().PlayOneShot(clip);
    }
}
