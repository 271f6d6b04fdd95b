/*
 * Holds all logged events in one sortable list and returns filtered copies by type.
 */
using System;

using TigerSwLoadUtils.Lists;

namespace TigerSwLoadUtils.Reporting
{
    public class EventManager
    {
        /// <summary>
        /// Builds a new list on each call, in original order. Changes to that list do not reach
        /// Events, though both share the same Event objects.
        /// </summary>
        public SortableBindingList<Event> GetEvents(EventType type)
        {
            SortableBindingList<Event> eventsOfType = new SortableBindingList<Event>();

            foreach (Event myEvent in this.Events)
            {
                if (myEvent.Type == type)
                {
                    eventsOfType.Add(myEvent);
                }
            }

            return eventsOfType;
        }

        /// <summary>
        /// Returns the live list, so additions made through it are what GetEvents later sees.
        /// </summary>
        public SortableBindingList<Event> Events { get { return events; } }

        #region Private variables

        SortableBindingList<Event> events = new SortableBindingList<Event>();

        #endregion
    }
}
