/*
 * Defines the one-byte command codes sent to a detector and the codes expected back; each reply
 * code equals the code of the read command that asks for it.
 */
namespace DetectorControlPanel.Communication
{
  using System;

  /// <summary>
  /// Идентификаторы команд
  /// </summary>
  internal static class CommandID
  {
    public const Byte GetSignalLevel = 0x10;
    public const Byte GetDeviceState = 0x20;
    public const Byte GetDeviceParameters = 0x30;
    public const Byte GetTemperatureCorrectionParameters = 0x31; 
    public const Byte GetSignal = 0x40;
    /// <summary>
    /// CyclicRequestQueue treats this command as its single high-priority request.
    /// </summary>
    public const Byte GetSignalSpectrum = 0x50;
    public const Byte GetOutputRelayStatus = 0x55;
    public const Byte GetEventLog = 0x61;
    public const Byte GetDeviceId = 0x71;
    public const Byte GetDeviceName = 0x72;

    /// <summary>
    /// Several write codes are the matching read code plus 0x80: 0x30/0xB0, 0x31/0xB1, 0x71/0xF1
    /// and 0x72/0xF2.
    /// </summary>
    public const Byte SetDeviceParameters = 0xB0;
    public const Byte SetTemperatureCorrectionParameters = 0xB1; 
    public const Byte SetOutputRelayStatus = 0xC0;
    public const Byte ClearEventLog = 0xC1;
    public const Byte SetDateTime = 0xC2;
    public const Byte SetDeviceId = 0xF1;
    public const Byte SetDeviceName = 0xF2;

    public const Byte SetDeviceMode = 0xFD;
    public const Byte ClearAlarms = 0xFE;
    public const Byte RemoteMonitoring = 0xFF;
  }

  /// <summary>
  /// Only read commands have their own reply code here; SynchronizeDateTimeRequest, for one,
  /// expects the EventLog reply to SetDateTime.
  /// </summary>
  internal static class CommandResponseID
  {
    public const Byte SignalLevel = CommandID.GetSignalLevel;
    public const Byte DeviceState = CommandID.GetDeviceState;
    public const Byte DeviceParameters = CommandID.GetDeviceParameters;
    public const Byte TemperatureCorrectionParameters = CommandID.GetTemperatureCorrectionParameters;
    public const Byte Signal = CommandID.GetSignal;
    public const Byte SignalSpectrum = CommandID.GetSignalSpectrum;
    public const Byte OutputRelayStatus = CommandID.GetOutputRelayStatus;
    public const Byte EventLog = CommandID.GetEventLog;
    public const Byte DeviceId = CommandID.GetDeviceId;
    public const Byte DeviceName = CommandID.GetDeviceName;
  }
}
