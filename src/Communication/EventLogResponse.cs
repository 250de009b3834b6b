/*
 * Decodes one event-log reply: a 16-bit message count, a 16-bit message index, six date-time
 * bytes, then an optional description. It stores the entry and the count in the Detector.
 */
namespace DetectorControlPanel.Communication
{
  using System;

  using DetectorControlPanel.Model;

  /// <summary>
  /// Ответ на запрос журнала событий
  /// </summary>
  internal static class EventLogResponse
  {
    public const Int32 MinimalRawDataInResponse = 10;

    public static void ParseResponseData(IPacketReader reader, Detector detector, out Boolean isLastMessage)
    {
      isLastMessage = false;
      UInt16 messageCount = reader.ReadUInt16(0);
      UInt16 messageIndex = reader.ReadUInt16(2);
      Byte year = reader.ReadByte(4);
      Byte month = reader.ReadByte(5);
      Byte day = reader.ReadByte(6);
      Byte hour = reader.ReadByte(7);
      Byte minute = reader.ReadByte(8);
      Byte second = reader.ReadByte(9);

      //см. описание ResponseBuilder.BuildResponseForEventLog
      if(Byte.MaxValue == year)
      {
        // A year byte of 0xFF marks the end; no entry is stored, but the count still is.
        isLastMessage = true;
      }
      else
      {
        // The year byte is an offset from 2000; out-of-range fields make the DateTime constructor
        // throw.
        DateTime dateTime = new DateTime(2000 + year, month, day, hour, minute, second);
        String description;
        // With 12 bytes, the two after the timestamp are shown as a decimal number; 11 bytes give
        // a one-byte string, and 10 give an empty description.
        if(reader.DataSize == 12)
        {
          //ОБ СГФ - короткое
          description = String.Format("{0}", reader.ReadUInt16(MinimalRawDataInResponse));
        }
        else if(reader.DataSize > MinimalRawDataInResponse)
        {
          description = reader.ReadString(MinimalRawDataInResponse, reader.DataSize - MinimalRawDataInResponse);
        }
        else
        {
          description = String.Empty;
        }

        EventLogMessage message = new EventLogMessage(messageIndex, dateTime, description);
        detector.EventLog.Set(message);
      }

      detector.EventLogMessageCount.Set(messageCount);
    }
  }
}
