using UnityEngine.EventSystems;

/// <summary>
/// Runs its actions when the object is tapped (ClickEvent.SetOnClickEvent);
/// see OnPointerEvent for the actions and enableChainClick.
/// </summary>
public class OnPointerClickEvent : OnPointerEvent, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        Run();
    }
}
