/*
 * Base of the screens. ShowUIImp finds the screen's object, or makes one with the behaviour when
 * the screen was never shown, activates it and hands the arguments to OnShowImp; Hide deactivates
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIBehavior : MonoBehaviour
{
    private static Dictionary<Type, UIBehavior> s_screens = new Dictionary<Type, UIBehavior>();

    protected static void ShowUIImp<T>(params object[] args) where T : UIBehavior
    {
        UIBehavior ui;
        if (!s_screens.TryGetValue(typeof(T), out ui) || ui == null)
        {
            ui = new GameObject(typeof(T).Name).AddComponent<T>();
            s_screens[typeof(T)] = ui;
        }
        ui.gameObject.SetActive(true);
        ui.OnShowImp(args);
    }

    protected virtual void OnShowImp(params object[] args)
    {
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
