using UnityEngine.EventSystems;

/// <summary>
/// Runs its actions when the pointer comes onto the object (ClickEvent.SetOnEnterEvent);
/// see OnPointerEvent for the actions and enableChainClick.
/// </summary>
public class OnPointerEnterEvent : OnPointerEvent, IPointerEnterHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        Run();
    }
}
