// Replacement of the NGUI plug-in, written from its callers in src/: UILabel, UISprite,
// UIProgressBar and UISlider (setting value sets UIProgressBar.current and calls the change
// callbacks), and the tweens UITweener, TweenScale and TweenRotation, which run while enabled.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour { public Color color = Color.white; }

public class UILabel : UIWidget { public string text = ""; }

public class UISprite : UIWidget { public string spriteName = ""; }

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;
    public List<Action> onChange = new List<Action>();
    float amount;

    public float value
    {
        get => amount;
        set
        {
            amount = Mathf.Clamp(value, 0, 1);
            current = this;
            foreach (var call in onChange) call();
            current = null;
        }
    }
}

public class UISlider : UIProgressBar { }

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    float factor;
    bool forward = true;

    public Transform cachedTransform => transform;

    public void Play(bool forward)
    {
        this.forward = forward;
        enabled = true;
    }

    protected virtual void Update()
    {
        factor = Mathf.Clamp(factor + (forward ? 1 : -1) * Time.deltaTime / duration, 0, 1);
        bool finished = forward ? factor >= 1 : factor <= 0;
        OnUpdate(factor, finished);
        if (finished) enabled = false;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float factor, bool isFinished) => cachedTransform.localScale = Vector3.LerpUnclamped(from, to, factor);
}

public abstract class TweenRotation : UITweener
{
    public Vector3 from, to;
}
