/*
 * Spins the object about its local up axis at speed × 35 degrees per second, so the default speed
 * of 5 gives 175 degrees per second.
 */
using UnityEngine;

/// <summary>
/// Rotate class.
/// </summary>
public class Rotate : MonoBehaviour
{
    //速度
    public float speed = 5f;
    Transform mTrans;

    // Use this for initialization
    void Start()
    {
        mTrans = transform;
    }

    // Update is called once per frame
    void Update()
    {
        //方向 Vector3.up Vector3.down  旋转看到转轴指向为正方向
        mTrans.Rotate(Vector3.up * speed * Time.deltaTime * 35);
    }
}
