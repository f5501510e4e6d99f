/*
 * Moves the object's local position along a parabola by stepping it every frame. Init sets the
 * starting velocity, constant acceleration and duration; Go records the start time. Update then
 * calls Play each frame until the duration passes, when Going turns false. Passing isObj as true
 * to Init stops Update from moving it.
 */
using UnityEngine;

public class ParabolaMotion : MonoBehaviour
{
    //速度 
    Vector3 pmVelocity = new Vector3(0, 0, 0);
    //加速度 
    Vector3 pmAcceleration = new Vector3(0, 0, 0);
    //运动时间 
    float startTime;
    //运动持续时间 
    float motionTime;
    //判断是否开始运动 
    public bool Going { get { return isGo; } }
    bool isGo = false;
    Transform t = null;
    bool keepTime = false;
    void Awake()
    {
        t = transform;
    }

    void Update()
    {
        if (isGo && !keepTime)
        {
            Play();
        }
    }

    public void Init(Vector3 vecVelocity, Vector3 vecAcceleration, float fMotionTime, bool isObj = false)
    {
        pmVelocity = vecVelocity;
        pmAcceleration = vecAcceleration;
        motionTime = fMotionTime;
        keepTime = isObj;
    }

    public void Go()
    {
        isGo = true;
        startTime = Time.time;
    }

    void Play()
    {
        if (t == null)
        {
            t = transform;
        }
        if (Time.time - startTime <= motionTime)
        {
            // Position moves with the current velocity before the acceleration changes that
            // velocity for the next frame.
            t.localPosition += pmVelocity * Time.deltaTime;
            pmVelocity += pmAcceleration * Time.deltaTime;
        }
        else
        {
            isGo = false;
        }
    }
}
