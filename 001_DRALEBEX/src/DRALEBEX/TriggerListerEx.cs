/*
 * Helpers that attach pointer callbacks to a GameObject through Unity's EventTrigger, adding the
 * component when it is missing, and that clear them again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    public class TriggerListerEx
    {
        public static void AddTriggerListenerPoint(GameObject obj, EventTriggerType eventid, UnityEngine.Events.UnityAction<PointerEventData> action)
        {
            EventTrigger trigger = obj.GetComponent<EventTrigger>();
            if (null == trigger)
            {
                trigger = obj.AddComponent<EventTrigger>();
                trigger.triggers = new List<EventTrigger.Entry>();
            }

            EventTrigger.Entry clickEntry = new EventTrigger.Entry();
            clickEntry.eventID = eventid;
            // The base event data is cast to PointerEventData, so the event data must be of that
            // type or the cast throws an InvalidCastException.
            clickEntry.callback.AddListener((data) => { action((PointerEventData)data); });
            trigger.triggers.Add(clickEntry);
        }
        /// <summary>
        /// Clears every entry on the trigger, including ones added by other code. An object with no
        /// EventTrigger is left as it is.
        /// </summary>
        public static void RemoveTriggerListener(GameObject obj)
        {
            EventTrigger trigger = obj.GetComponent<EventTrigger>();
            if (null == trigger)
                return;
            trigger.triggers.Clear();
        }
    }
}
