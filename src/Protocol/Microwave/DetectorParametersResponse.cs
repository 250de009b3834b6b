/*
 * Decodes a 25-byte microwave parameter reply into the detector model. The whole raw block is
 * stored first, then fields are read at fixed offsets: one-byte values, plus two-byte thresholds
 * at offsets 9, 11 and 13. The unit ID is checked next, and only then are the named base and
 * detector parameters set. The same parser serves both the parameter read request and the
 * parameter write request.
 */
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol.Microwave
{
    static class DetectorParametersResponse
    {
        public const int DataSize = 25;

        public static void ParseResponseData(IPacketReader reader, Model.Microwave.MicrowaveDetector detector)
        {
            var parameters = reader.ReadRawData();
            // The raw block is stored before the unit ID check, so it is kept even when that check
            // throws.
            detector.Parameters.SetRawData(reader.DeviceAddress, parameters);

            var sensorOrLtVersion = reader.ReadByte(0);
            var baudRateIndex = reader.ReadByte(1);
            var signalBufferDivider = reader.ReadByte(2);
            var alarmSignalDuration = reader.ReadByte(3);
            var oldGain = reader.ReadByte(4);
            var oldFenceTypeId = reader.ReadByte(5);

            var setupMethod = reader.ReadByte(6);
            var zoneLength = reader.ReadByte(7);
            var sensitivity = reader.ReadByte(8);
            var thresholdPl = reader.ReadUInt16(9);
            var thresholdLl = reader.ReadUInt16(11);
            var thresholdHl = reader.ReadUInt16(13);
            var minimalOvercomingSpeed = reader.ReadByte(15);
            var maximalOvercomingSpeed = reader.ReadByte(16);

            var unitId = reader.ReadByte(17);
            // This throw comes before any named parameter is set, so an unknown unit ID leaves
            // baud rate, thresholds and the rest at their previous values.
            if (!Model.Microwave.UnitId.IsValidId(unitId))
            {
                throw new ProtocolException(string.Format("Unknown unit ID: {0}", unitId));
            }

            detector.BaseParameters.BaudRateIndex.Set(baudRateIndex);
            detector.BaseParameters.SignalBufferDivider.Set(signalBufferDivider);
            detector.BaseParameters.AlarmDuration.Set(alarmSignalDuration);
            detector.Parameters.SetupMethod.Set(setupMethod);
            detector.Parameters.ZoneLength.Set(zoneLength);
            detector.Parameters.Sensitivity.Set(sensitivity);
            detector.Parameters.ThresholdPL.Set(thresholdPl);
            detector.Parameters.ThresholdLL.Set(thresholdLl);
            detector.Parameters.ThresholdHL.Set(thresholdHl);
            detector.Parameters.MinimalOvercomingSpeed.Set(minimalOvercomingSpeed);
            detector.Parameters.MaximalOvercomingSpeed.Set(maximalOvercomingSpeed);
            detector.Parameters.UnitId.Set(unitId);
        }
    }
}
