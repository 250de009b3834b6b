/*
 * Asks the detector to clear its event log. The reply uses the event-log layout, so the local
 * message list is emptied and then refilled from the returned data.
 */
using DetectorControlPanel.Model;
using DetectorControlPanel.Protocol;

namespace DetectorControlPanel.Communication
{
	class ClearEventLogRequest : DetectorRequest<Detector>
	{
		public ClearEventLogRequest(Detector d)
			: base(d, CommandID.ClearEventLog, CommandResponseID.EventLog)
		{
		}

		public override byte DataSize => 0;

		protected override bool IsValidResponseDataSize(int readerDataSize)
		{
			return readerDataSize >= EventLogResponse.MinimalRawDataInResponse;
		}

		protected override void ParseResponseData(IPacketReader reader)
		{
			// Clearing first makes the local list match the device's log after the clear, instead
			// of adding to entries the device no longer holds.
			Detector.Messages.Clear();
			EventLogResponse.ParseResponseData(reader, this.Detector, out var _);
		}
	}
}
