// Stand-in for 2D Toolkit: sprites carry a colour, clips are frames at a rate, and an animator plays
// its clip over time and reports its end. There is no drawing.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
}

public class tk2dSpriteAnimationFrame
{
    public int spriteId;
}

public class tk2dSpriteAnimationClip
{
    public string name;
    public float fps = 30f;
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];

    // Copies the clip with copies of its frames, so the copy can change alone.
    public void CopyFrom(tk2dSpriteAnimationClip source)
    {
        name = source.name;
        fps = source.fps;
        frames = Array.ConvertAll(source.frames, f => new tk2dSpriteAnimationFrame { spriteId = f.spriteId });
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip clip;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    float elapsed;
    bool playing = true;

    void Update()
    {
        if (!playing || clip == null) return;
        elapsed += Time.deltaTime;
        if (elapsed * clip.fps < clip.frames.Length) return;
        playing = false;
        if (AnimationCompleted != null) AnimationCompleted(this, clip);
    }
}
