/*
 * Builds a microwave parameter write. The base request prepares the payload from the detector's
 * parameters, then each parameter present in the given set is written at its fixed offset. The
 * device's reply goes through the same parser as a plain parameter read, so the model is refreshed
 * from what the device reports back.
 */
using System;
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol.Microwave
{
    class SetDetectorParametersRequest : SetDetectorParametersRequestBase<Model.Microwave.MicrowaveDetector>
    {
        public SetDetectorParametersRequest(Model.Microwave.MicrowaveDetector detector, ParameterSet parameterSet) :
            base(detector, parameterSet, detector.Parameters)
        {
        }

        public override void WriteData(IPacketWriter writer)
        {
            // This runs first so that the values written below overwrite whatever the base placed
            // at the same offsets; parameters absent from the set keep the base's bytes.
            base.WriteData(writer);

            int value;
            if (TryGetParameter(Model.DetectorParameterId.BaudRate, out value))
            {
                // In an unchecked context the cast keeps only the low 8 bits, so 300 would be sent
                // as 44.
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

            if (TryGetParameter(Model.DetectorParameterId.SetupMethod, out value))
            {
                writer.WriteByte(6, (byte)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.ZoneLength, out value))
            {
                writer.WriteByte(7, (byte)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.Sensitivity, out value))
            {
                writer.WriteByte(8, (byte)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.ThresholdPl, out value))
            {
                // Thresholds take two bytes each at offsets 9, 11 and 13, where the parameter
                // parser reads them; the UInt16 cast keeps the low 16 bits.
                writer.WriteUInt16(9, (UInt16)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.ThresholdLl, out value))
            {
                writer.WriteUInt16(11, (UInt16)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.ThresholdHl, out value))
            {
                writer.WriteUInt16(13, (UInt16)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.MinimalOvercomingSpeed, out value))
            {
                writer.WriteByte(15, (byte)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.MaximalOvercomingSpeed, out value))
            {
                writer.WriteByte(16, (byte)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.UnitID, out value))
            {
                writer.WriteByte(17, (byte)value);
            }

            if (TryGetParameter(Model.DetectorParameterId.LogicalAddress, out value))
            {
                // Offset 24 is the last byte of the 25-byte block.
                writer.WriteByte(24, (byte)value);
            }              
        }

        protected override void ParseResponseData(IPacketReader reader)
        {
            DetectorParametersResponse.ParseResponseData(reader, Detector);
        }
    }
}
