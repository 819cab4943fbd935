using UnityEngine.EventSystems;

/// <summary>
/// Runs its actions when the pointer leaves the object (ClickEvent.SetOnExitEvent);
/// see OnPointerEvent for the actions and enableChainClick.
/// </summary>
public class OnPointerExitEvent : OnPointerEvent, IPointerExitHandler
{
    public void OnPointerExit(PointerEventData eventData)
    {
        Run();
    }
}
