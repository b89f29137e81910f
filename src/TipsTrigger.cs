using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Raises triggerEvent with true while pressed down, false when let go.
/// </summary>
public class TipsTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public event Action<bool> triggerEvent;

    public void OnPointerDown(PointerEventData eventData)
    {
        triggerEvent?.Invoke(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        triggerEvent?.Invoke(false);
    }
}
