/*
 * Requests a microwave signal spectrum using a caller-chosen one-byte argument. From a reply of
 * exactly 85 bytes it reads eight current/maximum pairs into the detector's spectrum and switches
 * the detector's mode to Alarm.
 */
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol.Microwave
{
    class ScanRequest : DetectorRequest<Model.Microwave.MicrowaveDetector>
    {
        public ScanRequest(Model.Microwave.MicrowaveDetector detector, byte data) : 
            base(detector, CommandID.GetSignalSpectrum, CommandResponseID.SignalSpectrum)
        {
            m_data = data;
        }

        public override byte DataSize
        {
            get { return 1; }
        }

        public override void WriteData(IPacketWriter writer)
        {
            writer.WriteByte(0, m_data);
        }

        protected override bool IsValidResponseDataSize(int readerDataSize)
        {
            return 85 == readerDataSize;
        }

        protected override void ParseResponseData(IPacketReader reader)
        {
            // The mode switches to Alarm on every spectrum reply, before any values are read.
            Detector.State.Mode.Set(Model.Mode.Alarm);
            reader.ReadByte(0);
            
            var currentValues = new ushort[8];
            var maxValues = new ushort[8];
            var stepSize = 4;
            var currentValueIndex = 1;
            var maxValueIndex = 3;
            // Pair i holds its current value at offset 1 + 4i and its maximum at 3 + 4i, so the
            // last pair (i = 7) is read at offsets 29 and 31.
            for (int i = 0; i < 8; ++i)
            {
                var startPoint = i * stepSize;
                var current = reader.ReadUInt16(startPoint + currentValueIndex);
                var max = reader.ReadUInt16(startPoint + maxValueIndex);
                currentValues[i] = current;
                maxValues[i] = max;
            }
            Detector.Spectrum.GetCurrentSignal().Set(currentValues);
            Detector.Spectrum.GetMaxSignal().Set(maxValues);
        }

        private readonly byte m_data;
    }
}
