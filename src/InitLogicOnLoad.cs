/*
 * Runs the init-on-load methods for this type once. The call comes from OnEnable in play mode and,
 * through ExecuteInEditMode, in the editor too; the static loaded flag blocks repeat runs.
 */
using UnityEngine;
using hcore;

[ExecuteInEditMode]
public class InitLogicOnLoad : MonoBehaviour
{
    protected void OnEnable()
    {
        Init();
    }

    public static bool loaded = false;

    public static void Init()
    {
        if (!InitLogicOnLoad.loaded)
        {
            InitOnLoadMethodManager.ProcessInitOnLoadMethods(typeof(InitLogicOnLoad));
            InitLogicOnLoad.loaded = true;
        }
    }
}
