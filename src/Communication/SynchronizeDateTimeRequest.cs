/*
 * Sends the PC's local date and time to the device as six bytes and handles the reply as an
 * event-log message; the moment that was sent is attached to the confirmation.
 */
namespace DetectorControlPanel.Communication
{
  using System;

  using DetectorControlPanel.Protocol;
  using DetectorControlPanel.Model;

  /// <summary>
  /// Команда на синхронизацию даты и времени
  /// </summary>
  internal class SynchronizeDateTimeRequest : DetectorRequest<Detector>
  {    
    private DateTime m_syncTime;

    public SynchronizeDateTimeRequest(Detector d) 
      : base(d, CommandID.SetDateTime, CommandResponseID.EventLog)
    {
    }

    public override Byte DataSize
    {
      get { return 6; }
    }

    public override void WriteData(IPacketWriter writer)
    {
      DateTime now = DateTime.Now;
      // Remembered so that OnRequestConfirmed can report the exact time written; before WriteData
      // runs, it holds the default DateTime.
      m_syncTime = now;
      // Only the last two digits of the year are sent.
      writer.WriteByte(0, (Byte)(now.Year % 100));
      writer.WriteByte(1, (Byte)now.Month);
      writer.WriteByte(2, (Byte)now.Day);
      writer.WriteByte(3, (Byte)now.Hour);
      writer.WriteByte(4, (Byte)now.Minute);
      writer.WriteByte(5, (Byte)now.Second);
    }

    protected override Boolean IsValidResponseDataSize(Int32 readerDataSize)
    {
      return readerDataSize >= EventLogResponse.MinimalRawDataInResponse;
    }

    protected override void ParseResponseData(IPacketReader reader)
    {
      Boolean isLastMessage;
      // Whether this was the last log message is not used here.
      EventLogResponse.ParseResponseData(reader, Detector, out isLastMessage);
    }

    protected override void OnRequestConfirmed(DetectorControlPanel.Protocol.CommandStatusInfo statusInfo)
    {
      base.OnRequestConfirmed(statusInfo);
      if(statusInfo != null)
      {
        statusInfo.Tag = m_syncTime;
      }
    }
  }
}
