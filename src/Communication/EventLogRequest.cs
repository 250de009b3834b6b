/*
 * Requests one event-log entry by index and feeds the reply into the detector's message list. The
 * index is guarded by a reader-writer lock, so it can be read or changed from other threads while
 * the request is reused. Each reply that does not signal the end of the log moves the index on by
 * one, so sending the same request again walks the log one entry at a time.
 */
using DetectorControlPanel.Model;
using DetectorControlPanel.Protocol;
using System;
using System.Threading;

namespace DetectorControlPanel.Communication
{
	class EventLogRequest : DetectorRequest<Detector>
	{
		readonly ReaderWriterLockSlim m_syncRoot = new ReaderWriterLockSlim();

		public EventLogRequest(Detector d, int messageId)
			: base(d, CommandID.GetEventLog, CommandResponseID.EventLog)
		{
			m_messageId = messageId;
		}

		int m_messageId;

		public int MessageId
		{
			get
			{
				m_syncRoot.EnterReadLock();
				int currentMessageId = m_messageId;
				m_syncRoot.ExitReadLock();
				return currentMessageId;
			}
			set
			{
				m_syncRoot.EnterWriteLock();
				m_messageId = value;
				m_syncRoot.ExitWriteLock();
			}
		}

		public override byte DataSize => 2;

		public override void WriteData(IPacketWriter writer)
		{
			// The cast keeps only the low 16 bits, so an index such as 65536 is sent as 0.
			writer.WriteUInt16(0, (UInt16)MessageId);
		}

		protected override bool IsValidResponseDataSize(int readerDataSize)
		{
			return readerDataSize >= EventLogResponse.MinimalRawDataInResponse;
		}

		protected override void ParseResponseData(IPacketReader reader)
		{
			// noMoreMessages is set by the shared event-log parser. While it stays false, the next
			// send asks for the following entry.
			EventLogResponse.ParseResponseData(reader, this.Detector, out var noMoreMessages);

			if (!noMoreMessages)
			{
				IncrementMessageId();
			}
		}

		void DecrementMessageId()
		{
			m_syncRoot.EnterWriteLock();
			if (m_messageId > 1)
			{
				m_messageId--;
			}
			m_syncRoot.ExitWriteLock();
		}

		void IncrementMessageId()
		{
			m_syncRoot.EnterWriteLock();
			m_messageId++;
			m_syncRoot.ExitWriteLock();
		}
	}
}
