using UnityEngine.EventSystems;

/// <summary>
/// Runs its actions when the press on the object is released (ClickEvent.SetOnReleaseEvent);
/// see OnPointerEvent for the actions and enableChainClick.
/// </summary>
public class OnPointerUpEvent : OnPointerEvent, IPointerUpHandler
{
    public void OnPointerUp(PointerEventData eventData)
    {
        Run();
    }
}
