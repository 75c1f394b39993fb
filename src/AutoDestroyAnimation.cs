using UnityEngine;

/// <summary>
/// The script makes the object disappear after its animation has played
/// </summary>
public class AutoDestroyAnimation : MonoBehaviour
{
    private tk2dSpriteAnimator anim;

    // Use this for initialization
    void Start ()
    {
        anim = GetComponent<tk2dSpriteAnimator>();
        // Plain assignment replaces any completion handler already set on this animator.
        anim.AnimationCompleted = HitCompleteDelegate;
    }

    // When the animation has finished playing, destroy the object
    void HitCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        // Removes the whole game object, not just this component, when any clip completes.
        Destroy(gameObject);
    }
}
