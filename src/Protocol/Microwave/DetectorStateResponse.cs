/*
 * Turns a microwave state reply into the detector's mode, threshold flags, low-voltage flag and
 * hardware status. Application state comes from bits of the byte at offset 2 and hardware state
 * from the byte at offset 4.
 */
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Microwave;
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol.Microwave
{
    static class DetectorStateResponse
    {
        public const int DataSize = 10;

        public static void ParseResponseData(IPacketReader reader, 
            Model.Microwave.MicrowaveDetector detector)
        {
            var appState = reader.ReadByte(2);
            var hardwareState = reader.ReadByte(4);

            var alarmMode = (appState & 1) != 0;
            // Calibration (bit 6) wins over everything; otherwise bit 0 selects Alarm, and with
            // neither bit set the mode is Normal. For example 0x41 gives Calibration, 0x01 gives
            // Alarm and 0x00 gives Normal.
            var mode = Mode.Alarm;
            if ((appState & 64) != 0)
            {
                mode = Mode.Calibration;
            }
            else if (!alarmMode)
            {
                mode = Mode.Normal;
            }

            detector.State.Mode.Set(mode);
            detector.State.ThresholdExceededPL.Set((appState & 2) != 0);
            detector.State.ThresholdExceededLL.Set((appState & 4) != 0);
            detector.State.ThresholdExceededHL.Set((appState & 8) != 0);

            // Bit 0 of the hardware byte feeds both this flag and the first hardware status flag
            // below.
            detector.PowerSupply.LowVoltage.Set((hardwareState & 0x01) != 0);

            var adcAlarmCode = (hardwareState & 0x01) != 0;
            var signalTypeCode = (hardwareState & 0x02) != 0;
            var otherAlarmCode = (hardwareState & 0x04) != 0;
            var otherDebugCode = (hardwareState & 0x08) != 0;
            var signalSource = (hardwareState & 0x80) != 0;

            var hardwareStatus = new HardwareStatus(adcAlarmCode, signalTypeCode, otherAlarmCode,
                otherDebugCode, signalSource);
            detector.State.HardwareStatus.Set(hardwareStatus);
        }
    }
}
