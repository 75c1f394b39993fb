// Stand-in for NGUI: labels, buttons, toggles, scroll bars, scroll views, tweens, UIPlayTween and
// localization. There is no drawing; the host clicks buttons and sets toggles and scroll bars, and
// what the scene wired in the inspector is the onClick / onChange handler the host sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using AnimationOrTween;

namespace AnimationOrTween
{
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
    public enum EnableCondition { DoNothing, EnableThenPlay }
    public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
}

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public Action onClick;
}

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    public Action onChange;
    bool state;

    // A change calls the handler with current set to this toggle.
    public bool value
    {
        get { return state; }
        set
        {
            if (state == value) return;
            state = value;
            current = this;
            if (onChange != null) onChange();
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;
    public Action onChange;
    float amount;

    public float value
    {
        get { return amount; }
        set
        {
            amount = Mathf.Clamp01(value);
            current = this;
            if (onChange != null) onChange();
        }
    }
}

public class UIScrollBar : UIProgressBar { }

public class UIScrollView : MonoBehaviour
{
    Vector3 start;
    void Awake() { start = transform.localPosition; }
    public void ResetPosition() { transform.localPosition = start; }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
    public UIScrollView scrollViewMain;
}

public static class NGUITools
{
    public static T FindInParents<T>(Transform t) where T : Component
    {
        for (; t != null; t = t.parent)
        {
            T found = t.GetComponent<T>();
            if (found != null) return found;
        }
        return null;
    }
}

public static class Localization
{
    public static string language = "English";
    static string[] languages;
    static Dictionary<string, string[]> rows;

    // Resources/Localization.txt: a "KEY,English,..." header, then a key and its texts a line.
    public static string Get(string key)
    {
        if (rows == null)
        {
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt"));
            languages = lines[0].Split(',');
            rows = lines.Skip(1).Where(l => l.Contains(',')).Select(l => l.Split(',')).ToDictionary(r => r[0], r => r);
        }
        string[] row;
        int column = Array.IndexOf(languages, language);
        return rows.TryGetValue(key, out row) && column > 0 && column < row.Length ? row[column] : key;
    }
}

public class UILocalize : MonoBehaviour
{
    public string key;

    void OnEnable()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(key)) label.text = Localization.Get(key);
    }
}

// Moves its factor from 0 to 1 (forward) or back over duration while enabled, then disables itself.
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public AnimationCurve animationCurve = new AnimationCurve();
    public bool ignoreTimeScale = true;
    public int tweenGroup;
    public Action onFinished;
    internal Action<bool> whenDone;
    internal bool forward = true;
    float factor;

    void Update()
    {
        float step = (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / Mathf.Max(duration, 1e-4f);
        factor = Mathf.Clamp01(factor + (forward ? step : -step));
        Sample(factor);
        if (forward ? factor < 1 : factor > 0) return;
        enabled = false;
        if (onFinished != null) onFinished();
        Action<bool> done = whenDone;
        whenDone = null;
        if (done != null) done(forward);
    }

    public void Play(bool forward) { this.forward = forward; enabled = true; }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    public void ResetToBeginning() { factor = forward ? 0 : 1; Sample(factor); }
    protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

// Plays the tweens of one group on its target. Toggle plays forward a target that was inactive and
// backward one that was active. The disable condition hides the target when the tweens finish in
// that direction, at once when the group has no tweens.
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup;
    public bool includeChildren, resetOnPlay;
    public Direction playDirection = Direction.Forward;
    public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
    public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;

    public void Play(bool forward)
    {
        GameObject target = tweenTarget ? tweenTarget : gameObject;
        bool wasActive = target.activeInHierarchy;
        if (!wasActive)
        {
            if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
            target.SetActive(true);
        }
        bool direction = playDirection == Direction.Toggle ? !wasActive : (playDirection == Direction.Forward) == forward;
        DisableCondition rule = disableWhenFinished;
        UITweener[] tweens = (includeChildren ? target.GetComponentsInChildren<UITweener>(true) : target.GetComponents<UITweener>())
            .Where(t => t.tweenGroup == tweenGroup).ToArray();
        if (tweens.Length == 0) Finish(target, rule, direction);
        foreach (UITweener t in tweens)
        {
            t.forward = direction;
            if (resetOnPlay) t.ResetToBeginning();
            t.whenDone = done => Finish(target, rule, done);
            t.Play(direction);
        }
    }

    static void Finish(GameObject target, DisableCondition rule, bool forward)
    {
        if ((int)rule == (forward ? 1 : -1)) target.SetActive(false);
    }
}
