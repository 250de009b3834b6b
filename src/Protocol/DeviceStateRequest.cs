/*
 * Requests the detector state by sending one data byte, and hands a 10-byte reply to the
 * detector's ParseState. As an incrementable request, it can step that byte through a range
 * between polls.
 */
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model;

namespace DetectorControlPanel.Protocol
{
  internal class DeviceStateRequest : DetectorRequest<Detector>, IIncrementableRequest
  {
    private int m_data;

    private readonly int m_minDataValue;

    private readonly int m_maxDataValue;

    public DeviceStateRequest(Detector d, int data = 1, int maxDataValue = 1)
      : base(d, CommandID.GetDeviceState, CommandResponseID.DeviceState)
    {
      m_data = data;
      // The starting value is also the low end of the cycle.
      m_minDataValue = data;
      m_maxDataValue = maxDataValue;
    }

    public override byte DataSize => 1;

    public override void WriteData(IPacketWriter writer)
    {
      writer.WriteByte(0, unchecked((byte) m_data));
    }

    protected override bool IsValidResponseDataSize(int readerDataSize)
    {
      return 10 == readerDataSize;
    }

    protected override void ParseResponseData(IPacketReader reader)
    {
      Detector.ParseState(reader);
    }

    // Request tuning
    public void Increment()
    {
      // With the defaults (1, 1) the range is empty, so the byte stays 1.
      if (m_minDataValue >= m_maxDataValue)
        return;

      // With data 1 and max 3, successive increments send 1, 2, 3, 1, 2, and so on.
      if (m_data == m_maxDataValue)
        m_data = m_minDataValue;
      else
        ++m_data;
    }
  }
}
