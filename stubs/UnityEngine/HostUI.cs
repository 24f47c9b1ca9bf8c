// Stand-in host driver for the UI side (not a Unity type): plays the player's click on a UI object.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class HostUI
    {
        // As Unity's event system does for a click: selects the object, then hands the click to each of
        // its click handlers (a Button invokes onClick); an exception in a handler is logged.
        public static void Click(GameObject button)
        {
            if (EventSystem.current == null) EventSystem.current = new GameObject("EventSystem").AddComponent<EventSystem>();
            EventSystem.current.SetSelectedGameObject(button);
            PointerEventData data = new PointerEventData(EventSystem.current);
            foreach (Component c in button.components.ToArray())
            {
                IPointerClickHandler handler = c as IPointerClickHandler;
                if (handler == null) continue;
                try { handler.OnPointerClick(data); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
