/*
 * Records one event's start, taken at construction, and its end, taken when End is called. An end
 * time of DateTimeOffset.MinValue means the event is still open.
 */
using System;

namespace DetectorControlPanel.Model
{
    internal class EventInfo
    {
        private readonly DateTimeOffset m_startTime;
        private DateTimeOffset m_endTime;

        public EventInfo()
        {
            m_startTime = DateTimeOffset.Now;
            m_endTime = DateTimeOffset.MinValue;
        }


        public TimeSpan Duration
        {
            get
            {
                // An open event's duration runs up to now, so an event started 10 seconds ago
                // reads about 10 seconds on each call until End fixes it.
                var endTime = m_endTime;
                if (DateTimeOffset.MinValue == endTime)
                {
                    endTime = DateTimeOffset.Now;
                }

                return endTime - m_startTime;
            }
        }

        public DateTimeOffset StartTime
        {
            get { return m_startTime; }
        }

        public DateTimeOffset EndTime
        {
            get { return m_endTime; }
        }

        public bool IsEnded
        {
            get { return (DateTimeOffset.MinValue != m_endTime); }
        }

        public void End()
        {
            m_endTime = DateTimeOffset.Now;
        }
    }
}
