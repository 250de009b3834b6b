/*
 * Builds a parameter write for one triboelectric sensor. The base prepares the payload from that
 * sensor's input parameters, then each parameter present in the set is written at its offset. Byte
 * 5 is shared by several flags, so each flag is changed with a bit mask that touches only its own
 * bits. The reply is parsed by the same parser as a parameter read, with the sensor ID used both
 * to check the echo and to pick the input.
 */
using System;
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol.Triboelectric
{
    class SetDetectorParametersRequest : SetDetectorParametersRequestBase<Model.Triboelectric.TriboelectricDetector>
    {
        public SetDetectorParametersRequest(Model.Triboelectric.TriboelectricDetector detector,
            int sensorId, ParameterSet parameterSet) : base(detector, parameterSet, detector.Inputs[sensorId - 1].Parameters)
        {
            m_sensorId = sensorId;
        }

        public override void WriteData(IPacketWriter writer)
        {
            // This runs first so that the values below overwrite the base's bytes at the same
            // offsets; absent parameters keep those bytes.
            base.WriteData(writer);

            int value;
            if (TryGetParameter(Model.DetectorParameterId.BaudRate, out value))
            {
                writer.WriteByte(1, (byte)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.SignalBufferDivider, out value))
            {
                writer.WriteByte(2, (byte)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.AlarmSignalDuration, out value))
            {
                writer.WriteByte(3, (byte)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.Gain, out value))
            {
                writer.WriteByte(4, (byte)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.AlarmRule, out value))
            {
                var mask = DetectorParametersResponse.AlarmRuleMask;
                if (value == 0)
                {
                    // With byte 5 at 0x0F, clearing gives 0x0F AND 0xFB = 0x0B, which leaves the
                    // other bits as they were.
                    writer.WriteMaskAnd(5, (byte)~mask); // reset alarm rule
                }
                else
                {
                    writer.WriteMaskOr(5, mask); // set alarm rule
                }
            }

            if (TryGetParameter(Model.DetectorParameterId.TemperatureCorrection, out value))
            {
                var mask = DetectorParametersResponse.TemperatureCorrectionMask;
                if (value == 0)
                {
                    writer.WriteMaskAnd(5, (byte)~mask);
                }
                else
                {
                    writer.WriteMaskOr(5, mask);
                }
            }

            if (TryGetParameter(Model.DetectorParameterId.SetupMethod, out value))
            {
                writer.WriteByte(6, (byte)value);

                // Setup method 2 sets bits 0 and 1 of byte 5. Any other value clears both.
                if (value == 2)
                {
                    writer.WriteMaskOr(5, 0x03);
                }
                else
                {
                    // 0xFC clears only bits 0 and 1, so the alarm rule and temperature correction
                    // bits handled above survive.
                    writer.WriteMaskAnd(5, 0xFC);
                }
            }

            if (TryGetParameter(Model.DetectorParameterId.FenceType, out value))
            {
                writer.WriteByte(7, (byte)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.FenceThresholdF1, out value))
            {
                // Thresholds take two bytes, and the UInt16 cast keeps the low 16 bits in an
                // unchecked context; byte fields likewise keep the low 8 bits.
                writer.WriteUInt16(9, (UInt16)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.FenceThresholdF2, out value))
            {
                writer.WriteUInt16(11, (UInt16)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.OvercomingTimeF1, out value))
            {
                writer.WriteByte(15, (byte)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.OvercomingTimeF2, out value))
            {
                writer.WriteByte(16, (byte)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.FenceHardnessF1, out value))
            {
                writer.WriteByte(17, (byte)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.FenceHardnessF2, out value))
            {
                writer.WriteByte(18, (byte)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.ActionCountF1, out value))
            {
                var series = new Model.Triboelectric.ActionSeries(value);
                // The series built from the single stored value supplies a duration for byte 19
                // (20 for F2) and a count for byte 21 (22 for F2), which is where the parser reads
                // them back.
                writer.WriteByte(19, (byte)series.Duration);
                writer.WriteByte(21, (byte)series.Count);
            }

            if (TryGetParameter(Model.DetectorParameterId.ActionCountF2, out value))
            {
                var series = new Model.Triboelectric.ActionSeries(value);
                writer.WriteByte(20, (byte)series.Duration);
                writer.WriteByte(22, (byte)series.Count);
            }

            if (TryGetParameter(Model.DetectorParameterId.LogicalAddress, out value))
            {
                // Offset 24, the last byte of the 25-byte block, takes the logical address.
                writer.WriteByte(24, (byte)value);
            }
        }

        protected override void ParseResponseData(IPacketReader reader)
        {
            DetectorParametersResponse.ParseResponseData(reader, Detector, m_sensorId);
        }

        readonly int m_sensorId;
    }
}
