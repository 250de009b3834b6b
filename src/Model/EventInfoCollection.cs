/*
 * Tracks a sequence of on/off events as EventInfo records. SetEvent opens a record on an on call
 * and closes it on an off call, and RemoveOldEvents prunes closed records. A new record is added
 * only when no record is open, so only the last record can be open.
 */
using System;
using System.Collections.Generic;

namespace DetectorControlPanel.Model
{
    internal class EventInfoCollection
    {
        public EventInfoCollection()
        {
            m_eventInfos = new List<EventInfo>();
            m_isOn = false;
        }

        public bool IsOn
        {
            get { return m_isOn; }
        }

        public IEnumerable<EventInfo> Events
        {
            get { return m_eventInfos; }
        }

        /// <summary>
        /// Returns the last record only while it is still open. A closed last record or an empty
        /// list gives null.
        /// </summary>
        public EventInfo GetLastEvent()
        {
            EventInfo lastEvent = null;
            
            if (m_eventInfos.Count > 0)
            {
                var last = m_eventInfos[m_eventInfos.Count - 1];
                if (!last.IsEnded)
                {
                    lastEvent = last;
                }
            }

            return lastEvent;
        }

        public void SetEvent(bool isOn)
        {
            m_isOn = isOn;

            var lastEvent = GetLastEvent();
            if (isOn)
            {
                // If this is not ended event then something went wrong
                if ((null == lastEvent) || (lastEvent.IsEnded))
                {
                    // An on call while a record is open adds nothing, so on, on, off yields one
                    // closed record.
                    m_eventInfos.Add(new EventInfo());
                }
            }
            else
            {
                // If some event was started we should end it
                if (null != lastEvent)
                {
                    if (!lastEvent.IsEnded)
                    {
                        lastEvent.End();
                    }
                }
            }
        }

        public void RemoveOldEvents(DateTimeOffset expirationTime)
        {
            // Only closed records that ended before the expiration time are removed, and open
            // records are kept. The index steps back after each removal, so the element shifted
            // into that slot is still checked.
            for (var i = 0; i < m_eventInfos.Count; i++)
            {
                var ei = m_eventInfos[i];

                if (ei.IsEnded)
                {
                    if (ei.EndTime < expirationTime)
                    {
                        m_eventInfos.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        public void Clear()
        {
            m_eventInfos.Clear();
        }

        private readonly List<EventInfo> m_eventInfos;

        private bool m_isOn;
    }
}
