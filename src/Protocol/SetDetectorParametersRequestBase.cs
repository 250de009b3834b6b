/*
 * Base for set-parameters requests. It sends a prepared raw block as its 25 data bytes and expects
 * a 25-byte reply. After confirmation, it applies any new logical address from the parameter set
 * to the detector, so later requests go to the new address.
 */
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model;

namespace DetectorControlPanel.Protocol
{
  internal abstract class SetDetectorParametersRequestBase<T> : DetectorRequest<T> where T : Detector
  {
    private readonly IRawParametersData m_rawParametersData;

    private readonly ParameterSet m_parameterSet;

    protected SetDetectorParametersRequestBase(
      T detector, 
      ParameterSet parameterSet,
      IRawParametersData rawParametersData)
      : base(
        detector, 
        CommandID.SetDeviceParameters, 
        CommandResponseID.DeviceParameters
      )
    {
      m_parameterSet = parameterSet;
      m_rawParametersData = rawParametersData;
    }

    public override byte DataSize => 25;

    public override void WriteData(IPacketWriter writer)
    {
      writer.WriteRawData(m_rawParametersData.RawData);
    }

    /// <summary>
    /// Gives subclasses the values the caller asked to set.
    /// </summary>
    protected bool TryGetParameter(DetectorParameterId key, out int parameterValue)
    {
      return m_parameterSet.TryGetParameter(key, out parameterValue);
    }

    protected override void OnRequestConfirmed(CommandStatusInfo statusInfo)
    {
      base.OnRequestConfirmed(statusInfo);

      int logicalAddress;
      // Happens in the confirmation hook, so the address changes only after the detector has
      // answered; setting LogicalAddress to 12 makes later packets go to 12.
      if (m_parameterSet.TryGetParameter(DetectorParameterId.LogicalAddress, out logicalAddress))
        Detector.DetectorAddress.Set((byte) logicalAddress);
    }

    protected override bool IsValidResponseDataSize(int readerDataSize)
    {
      return 25 == readerDataSize;
    }
  }
}
