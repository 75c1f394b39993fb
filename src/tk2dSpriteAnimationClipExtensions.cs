/*
 * Gives tk2d animation clips a cached reverse: the first Reverse call copies the clip and flips
 * its frame order.
 */
using System;
using System.Collections.Generic;

public static class tk2dSpriteAnimationClipExtensions
{
    // LUT between a clip and the reversed clip it's referring to
    static Dictionary<tk2dSpriteAnimationClip, tk2dSpriteAnimationClip> reverseTable = new Dictionary<tk2dSpriteAnimationClip, tk2dSpriteAnimationClip>();

    public static tk2dSpriteAnimationClip Reverse(this tk2dSpriteAnimationClip clip)
    {
        tk2dSpriteAnimationClip result = null;
        if (!reverseTable.TryGetValue(clip, out result))
        {
            result = new tk2dSpriteAnimationClip();
            result.CopyFrom(clip);
            Array.Reverse(result.frames);

            reverseTable.Add(clip, result);
            // Storing the pair both ways makes reversing the reversed clip return the original
            // rather than build another copy.
            reverseTable.Add(result, clip);
        }
        return result;
    }
}
