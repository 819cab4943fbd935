using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared part of the pointer components that ClickEvent adds: the actions (one per uniqueId, all
/// run on each event). With enableChainClick every event runs; without it (the default) one event
/// is taken, then none until a later frame with no blackout running, or until the object is shown
/// again. Nothing is taken while a blackout runs.
/// </summary>
public abstract class OnPointerEvent : MonoBehaviour
{
    public Dictionary<int, Action> action = new Dictionary<int, Action>();
    public bool enableChainClick = false;

    bool locked = false;

    protected void Run()
    {
        if (!enableChainClick)
        {
            if (locked || BlackOutController.isBlackOuting)
            {
                return;
            }
            locked = true;
        }
        // A copy, since an action may set new actions on this object.
        foreach (Action a in new List<Action>(action.Values))
        {
            a();
        }
    }

    void Update()
    {
        if (locked && !BlackOutController.isBlackOuting)
        {
            locked = false;
        }
    }

    void OnEnable()
    {
        locked = false;
    }
}
