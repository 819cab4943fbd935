using UnityEngine.EventSystems;

/// <summary>
/// Runs its actions when the object is pressed (ClickEvent.SetOnPressEvent);
/// see OnPointerEvent for the actions and enableChainClick.
/// </summary>
public class OnPointerPressEvent : OnPointerEvent, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        Run();
    }
}
