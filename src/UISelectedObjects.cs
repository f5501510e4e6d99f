/*
 * Shows or hides the objects it is put on: active is the object's own active state.
 */
using UnityEngine;

public class UISelectedObjects : MonoBehaviour
{
    public bool active
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }
}
