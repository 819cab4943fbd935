/*
 * Static helpers that attach pointer handlers to a scene object. Each Transform overload forwards
 * to its GameObject form. Each GameObject form makes sure the object has a 3D Collider, adding a
 * BoxCollider if none is found, then reuses or adds the matching pointer-event component and
 * stores the action under uniqueId. A later call with the same uniqueId replaces the earlier
 * action. enableChainClick is one field per component, so the last call sets it for every action
 * stored there.
 */
using UnityEngine;
using System;

public class ClickEvent
{
    public static void SetOnClickEvent(Transform TF, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        SetOnClickEvent(TF.gameObject, action, enableChainClick, uniqueId);
    }

    public static void SetOnClickEvent(GameObject obj, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        // Only a 3D Collider counts here; an object with just a Collider2D still gets a
        // BoxCollider added.
        if (obj.GetComponent<Collider>() == null)
        {
            obj.AddComponent<BoxCollider>();
        }
        // Reusing the existing component keeps handlers registered earlier under other ids.
        OnPointerClickEvent onClick = obj.GetComponent<OnPointerClickEvent>();
        if (onClick == null)
        {
            onClick = obj.AddComponent<OnPointerClickEvent>();
        }
        // Calls that omit uniqueId all write id 0, so each replaces the previous one.
        onClick.action[uniqueId] = action;
        // Overwrites the flag for every action already stored on this component.
        onClick.enableChainClick = enableChainClick;
    }

    public static void SetOnEnterEvent(Transform TF, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        SetOnEnterEvent(TF.gameObject, action, enableChainClick, uniqueId);
    }

    public static void SetOnEnterEvent(GameObject obj, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        if (obj.GetComponent<Collider>() == null)
        {
            obj.AddComponent<BoxCollider>();
        }
        OnPointerEnterEvent onEnter = obj.GetComponent<OnPointerEnterEvent>();
        if (onEnter == null)
        {
            onEnter = obj.AddComponent<OnPointerEnterEvent>();
        }
        onEnter.action[uniqueId] = action;
        onEnter.enableChainClick = enableChainClick;
    }

    public static void SetOnExitEvent(Transform TF, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        SetOnExitEvent(TF.gameObject, action, enableChainClick, uniqueId);
    }

    public static void SetOnExitEvent(GameObject obj, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        if (obj.GetComponent<Collider>() == null)
        {
            obj.AddComponent<BoxCollider>();
        }
        OnPointerExitEvent onExit = obj.GetComponent<OnPointerExitEvent>();
        if (onExit == null)
        {
            onExit = obj.AddComponent<OnPointerExitEvent>();
        }
        onExit.action[uniqueId] = action;
        onExit.enableChainClick = enableChainClick;
    }

    public static void SetOnPressEvent(Transform TF, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        SetOnPressEvent(TF.gameObject, action, enableChainClick, uniqueId);
    }

    public static void SetOnPressEvent(GameObject obj, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        if (obj.GetComponent<Collider>() == null)
        {
            obj.AddComponent<BoxCollider>();
        }
        OnPointerPressEvent onPress = obj.GetComponent<OnPointerPressEvent>();
        if (onPress == null)
        {
            onPress = obj.AddComponent<OnPointerPressEvent>();
        }
        onPress.action[uniqueId] = action;
        onPress.enableChainClick = enableChainClick;
    }

    public static void SetOnReleaseEvent(Transform TF, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        SetOnReleaseEvent(TF.gameObject, action, enableChainClick, uniqueId);
    }

    public static void SetOnReleaseEvent(GameObject obj, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        if (obj.GetComponent<Collider>() == null)
        {
            obj.AddComponent<BoxCollider>();
        }
        OnPointerUpEvent onRelease = obj.GetComponent<OnPointerUpEvent>();
        if (onRelease == null)
        {
            onRelease = obj.AddComponent<OnPointerUpEvent>();
        }
        onRelease.action[uniqueId] = action;
        onRelease.enableChainClick = enableChainClick;
    }
}
