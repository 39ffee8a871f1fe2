// Replacement for the NGUI interface plug-in (not NGUI): labels, sprites, button messages, dragging and
// tweens, as far as the game's scripts use them; nothing is drawn. Tweens run on game time.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public float fillAmount = 1;
}

public class UIPlaySound : MonoBehaviour
{
    public float volume = 1;
}

/// <summary>While enabled, a drag moves the target by the drag's distance.</summary>
public class UIDragObject : MonoBehaviour
{
    public Transform target;

    void OnDrag(Vector2 delta)
    {
        if (enabled && target != null) target.localPosition += new Vector3(delta.x, delta.y, 0);
    }
}

/// <summary>Sends functionName to target (or to its own object) when its button is pressed or clicked.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnPress }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    void OnPress(bool isPressed) { if (enabled && isPressed && trigger == Trigger.OnPress) Send(); }
    void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }
    void Send() { (target != null ? target : gameObject).SendMessage(functionName, gameObject); }
}

/// <summary>Moves a value from where it was to the target over the duration, then turns itself off.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration;
    [NonSerialized] float elapsed;

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
        Sample(t);
        if (t >= 1) enabled = false;
    }

    protected abstract void Sample(float t);

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
    {
        T tween = go.GetComponent<T>();
        if (tween == null) tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.elapsed = 0;
        return tween;
    }

    protected T Run<T>() where T : UITweener
    {
        enabled = true;
        if (duration <= 0) Update();
        return (T)this;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return tween.Run<TweenPosition>();
    }
}

public class TweenRotation : UITweener
{
    public Quaternion from, to;
    protected override void Sample(float t) { transform.localRotation = Quaternion.Slerp(from, to, t); }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation tween = Begin<TweenRotation>(go, duration);
        tween.from = go.transform.localRotation;
        tween.to = rot;
        return tween.Run<TweenRotation>();
    }
}

public class TweenAlpha : UITweener
{
    public float from, to, value = 1;
    protected override void Sample(float t) { value = from + (to - from) * t; }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Begin<TweenAlpha>(go, duration);
        tween.from = tween.value;
        tween.to = alpha;
        return tween.Run<TweenAlpha>();
    }
}
