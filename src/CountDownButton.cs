/*
 * A button that counts down: Play starts counting from Seconds, the label shows the seconds left
 * each frame, and OnCountDownComplete runs when the count reaches 0.
 */
using System;
using UnityEngine;

public class CountDownButton : MonoBehaviour
{
    public UILabel ButtonLable;
    public int Seconds = 60;
    public Action OnCountDownComplete;

    private float m_left;
    private bool m_playing;

    public void Reset()
    {
        m_left = Seconds;
        ButtonLable.text = Seconds + "s";
    }

    public void Play()
    {
        m_playing = true;
    }

    public void Stop()
    {
        m_playing = false;
    }

    void Update()
    {
        if (!m_playing)
        {
            return;
        }
        m_left -= Time.deltaTime;
        ButtonLable.text = Mathf.CeilToInt(Math.Max(m_left, 0)) + "s";
        if (m_left <= 0 && OnCountDownComplete != null)
        {
            OnCountDownComplete();
        }
    }
}
