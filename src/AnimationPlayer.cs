/*
 * Plays a named state on the Animator that RequireComponent keeps on this object.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimationPlayer : MonoBehaviour
{
    public void Play(string name)
    {
        GetComponent<Animator>().Play(name);
    }
}
