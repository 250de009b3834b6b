/*
 * Base for requests aimed at one detector. The packet's device address is read from that
 * detector's current address value.
 */
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model;

namespace DetectorControlPanel.Protocol
{
  internal abstract class DetectorRequest<T> : Request where T : Detector
  {
    protected DetectorRequest(T detector, byte command, byte responseId)
      : base(command, responseId)
    {
      Detector = detector;
    }

    /// <summary>
    /// Read on every access, so a change to the detector's address affects later packets.
    /// </summary>
    public override byte DeviceAddress => Detector.DetectorAddress.Value;

    protected T Detector { get; }
  }
}
