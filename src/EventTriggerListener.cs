/*
 * Forwards pointer presses and releases on its object to the onDown and onUp callbacks, passing
 * that object; an unset callback just drops its event.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

// Tells press and release of its object.
public class EventTriggerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Action<GameObject> onDown;
    public Action<GameObject> onUp;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
            onDown(gameObject);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
            onUp(gameObject);
    }
}
