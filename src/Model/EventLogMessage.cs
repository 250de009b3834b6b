/*
 * Immutable event-log entry holding an id, a timestamp and the text. Detector uses the id as the
 * key in Messages and writes entries in descending id order.
 */
using System;


namespace DetectorControlPanel.Model
{
	internal class EventLogMessage
	{
		public EventLogMessage(int id, DateTime timestamp, string msg)
		{
         m_id = id;
			m_timeStamp = timestamp;
			m_message = msg;
		}

      public int Id
      {
         get { return m_id; }
      }

      public DateTime TimeStamp
		{
			get { return m_timeStamp; }
		}

		public string Message
		{
			get { return m_message; }
		}

      private readonly int m_id;
		private readonly DateTime m_timeStamp;
		private readonly string m_message;
	}
}
