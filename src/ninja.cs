/*
 * Plays the named clip on the object's legacy Animation component.
 */
using UnityEngine;

public class ninja : MonoBehaviour
{
public void PlayAnimationClip(string anim)
{
animation.Play(anim);
}
}
