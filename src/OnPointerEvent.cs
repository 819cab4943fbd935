using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared part of the pointer components that ClickEvent adds: the actions (one per uniqueId, all
/// run on each event) and the chain-click rule.
///
/// enableChainClick true (puzzle panels and dials, the comic's next/back, the shovel on the snow,
/// ButtonAction's press looks): every event runs, as fast as the player taps.
/// enableChainClick false (the default: close buttons, items, doors, close-ups, room moves): one
/// event per view. After one is taken, more are ignored until a later frame in which no blackout
/// is running, so a double tap cannot run HideDetail or ShowDetail twice and a tap cannot reach
/// the old view while it fades; taps that change nothing on screen (a wrong item, say) are taken
/// again from the next frame. Nothing is taken while a blackout runs, and an object that is shown
/// again takes an event at once.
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
