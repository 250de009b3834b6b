/*
 * Decodes a 25-byte triboelectric parameter reply for one sensor. It checks the echoed sensor
 * byte, then reads shared settings into the detector's base parameters and per-input settings into
 * the matching input. The per-input settings include two flags packed into byte 5 and two action
 * series built from bytes 19 to 22.
 */
using DetectorControlPanel.Model.Triboelectric;
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol.Triboelectric
{
    static class DetectorParametersResponse
    {
        public const int DataSize = 25;
        /// <summary>
        /// These are bit masks within byte 5; the write request uses the same masks, so reads and
        /// writes agree on the layout.
        /// </summary>
        public const byte AlarmRuleMask = 0x04;
        public const byte TemperatureCorrectionMask = 0x08;

        public static void ParseResponseData(IPacketReader reader, TriboelectricDetector detector, int sensorId)
        {
            var sensor = reader.ReadByte(0);
            if (sensor != sensorId)
            {
                throw new ProtocolException(string.Format("Unexpected sensor ID: {0}. Expected: {1}",
                    sensor, sensorId));
            }

            var baudRateIndex = reader.ReadByte(1);
            var signalBufferDivider = reader.ReadByte(2);
            var alarmSignalDuration = reader.ReadByte(3);
            var gain = reader.ReadByte(4);

            var mask = reader.ReadByte(5);
            // The masked bit stays in place, so a set alarm rule is stored as 4 and a set
            // temperature correction as 8, not as 1.
            var alarmRule = mask & AlarmRuleMask;
            var temperatureCorrection = mask & TemperatureCorrectionMask;

            var setupMethod = reader.ReadByte(6);
            var fenceTypeId = reader.ReadByte(7);

            var thresholdF1 = reader.ReadUInt16(9);
            var thresholdF2 = reader.ReadUInt16(11);
            var overcomeTimeF1 = reader.ReadByte(15);
            var overcomeTimeF2 = reader.ReadByte(16);
            var hardnessF1 = reader.ReadByte(17);
            var hardnessF2 = reader.ReadByte(18);

            // Each series takes byte 21 or 22 first and byte 19 or 20 second; the write path puts
            // the count at 21/22 and the duration at 19/20.
            var actionSeriesF1 = new ActionSeries(reader.ReadByte(21), reader.ReadByte(19));
            var actionSeriesF2 = new ActionSeries(reader.ReadByte(22), reader.ReadByte(20));

            detector.BaseParameters.BaudRateIndex.Set(baudRateIndex);
            detector.BaseParameters.SignalBufferDivider.Set(signalBufferDivider);
            detector.BaseParameters.AlarmDuration.Set(alarmSignalDuration);

            // Sensor IDs start at 1, so sensor 1 maps to the first input; the check above
            // guarantees that sensor equals the requested ID.
            var input = detector.Inputs[sensor - 1];
            input.Parameters.SetRawData(reader.DeviceAddress, reader.ReadRawData());
            input.Parameters.SetupMethod.Set(setupMethod);
            input.Parameters.FenceTypeId.Set(fenceTypeId);
            input.Parameters.Gain.Set(gain);
            input.Parameters.AlarmRule.Set(alarmRule);
            input.Parameters.TemperatureCorrection.Set(temperatureCorrection);
            input.Parameters.F1.Threshold.Set(thresholdF1);
            input.Parameters.F2.Threshold.Set(thresholdF2);
            input.Parameters.F1.OvercomeTime.Set(overcomeTimeF1);
            input.Parameters.F2.OvercomeTime.Set(overcomeTimeF2);
            input.Parameters.F1.FenceHardness.Set(hardnessF1);
            input.Parameters.F2.FenceHardness.Set(hardnessF2);

            input.Parameters.F1.ActionCount.Set(actionSeriesF1);
            input.Parameters.F2.ActionCount.Set(actionSeriesF2);
        }
    }
}
