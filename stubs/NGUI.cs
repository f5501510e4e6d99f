// Stand-in for the NGUI add-on of the Unity engine: the widgets the scripts read and write,
// holding their values in memory on the UnityEngine stand-in.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    // Hook that NguiUtils sets; label text passes through it when set.
    public static Func<string, string> ParseForceColorMethod;
    string mText = "";
    public string text
    {
        get { return mText; }
        set { mText = value != null && ParseForceColorMethod != null ? ParseForceColorMethod(value) : value; }
    }
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}

public class UISlider : MonoBehaviour
{
    float mValue;
    // NGUI keeps slider values between 0 and 1.
    public float value { get { return mValue; } set { mValue = Math.Clamp(value, 0f, 1f); } }
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
}

public class UISprite : MonoBehaviour
{
    public int anchorUpdates;
    public void ResetAndUpdateAnchors() { anchorUpdates++; }
}

public class UITweener : MonoBehaviour
{
    // 0 at the beginning, 1 when the tween has played forward to its end.
    public float tweenFactor;
    public bool playing;
    public void ResetToBeginning() { tweenFactor = 0f; }
    public void PlayForward() { playing = true; }
    void Update()
    {
        if (!playing) return;
        tweenFactor = Math.Min(1f, tweenFactor + Time.deltaTime);
        if (tweenFactor >= 1f) playing = false;
    }
}
