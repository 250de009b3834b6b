/*
 * Requests a spectrum scan of one triboelectric input and frequency band, or, with a zero
 * argument, just puts every input back into Alarm mode. The one-byte argument is sensor number *
 * 10 plus 1 for F1 or 2 for F2. The reply must be exactly 85 bytes and must echo that argument.
 * Ten current/maximum pairs for the band are then stored in the input's overcome spectrum (F1) or
 * destruction spectrum (F2), and that input is marked as Calibration.
 */
using DetectorControlPanel.Model.Triboelectric;
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol.Triboelectric
{
    class ScanRequest : DetectorRequest<Model.Triboelectric.TriboelectricDetector>
    {
        public ScanRequest(Model.Triboelectric.TriboelectricDetector detector, int sensorNumber, FrequencyBand frequencyBand) : 
            base(detector, CommandID.GetSignalSpectrum, CommandResponseID.SignalSpectrum)
        {
            // For example, sensor 3 on band F2 gives 30 + 2 = 32.
            m_requestParameter = (byte)(sensorNumber * 10);
            m_requestParameter += 
                (byte)(frequencyBand == FrequencyBand.F1 ? 1 : 2);
        }

        public ScanRequest(TriboelectricDetector detector) :
            base(detector, CommandID.GetSignalSpectrum, CommandResponseID.SignalSpectrum)
        {
            m_requestParameter = 0;
        }

        public override byte DataSize
        {
            get { return 1; }
        }

        public override void WriteData(IPacketWriter writer)
        {
            writer.WriteByte(0, m_requestParameter);
        }

        protected override bool IsValidResponseDataSize(int readerDataSize)
        {
            return 85 == readerDataSize;
        }

        protected override void ParseResponseData(IPacketReader reader)
        {
            // All inputs go to Alarm before the echo check, so even a rejected reply resets their
            // modes.
            foreach (var i in Detector.Inputs)
            {
                i.Mode.Set(Model.Mode.Alarm);
            }

            var param = reader.ReadByte(0);
            if (param != m_requestParameter)
            {
                throw new ProtocolException(string.Format("Unexpected parameter {0}. Expected {1}",
                    param, m_requestParameter));
            }

            // A zero argument carries no spectrum, so nothing is read past the echo byte.
            if (param == 0) {
                return;
            }

            // For argument 32 this gives index 2, the third input.
            var inputIndex = m_requestParameter / 10 - 1;
            if (inputIndex >= Detector.Inputs.Count)
            {
                throw new ProtocolException(string.Format("Unexpected input index {0}. Expected {1}",
                    inputIndex, Detector.Inputs.Count));
            }
            var input = Detector.Inputs[inputIndex];
            // The scanned input alone is marked as being scanned.
            input.Mode.Set(Model.Mode.Calibration);

            var currentSignal = new ushort[10];
            var maxSignal = new ushort[10];
            var stepSize = 4;
            // Sensor * 10 is always even, so the parity of the argument gives the band: 32 is even
            // and selects F2.
            var frequencyBand = m_requestParameter % 2 == 1 ? FrequencyBand.F1 : FrequencyBand.F2;
            int currentValueIndex, maxValueIndex;
            if (frequencyBand == FrequencyBand.F1) {
                currentValueIndex = 1;
                maxValueIndex = 3;
            } else {
                // F2 pairs lie 40 bytes after the F1 pairs; the last F2 pair (i = 9) is read at
                // offsets 77 and 79.
                currentValueIndex = 41;
                maxValueIndex = 43;
            }

            for (var i = 0; i < 10; ++i)
            {
                var startPoint = i * stepSize;
                var current = reader.ReadUInt16(startPoint + currentValueIndex);
                var max = reader.ReadUInt16(startPoint + maxValueIndex);
                currentSignal[i] = current;
                maxSignal[i] = max;
            }

            if (frequencyBand == FrequencyBand.F1) {
                input.OvercomeSpectrum.GetCurrentSignal().Set(currentSignal);
                input.OvercomeSpectrum.GetMaxSignal().Set(maxSignal);
            } else {
                input.DestructionSpectrum.GetCurrentSignal().Set(currentSignal);
                input.DestructionSpectrum.GetMaxSignal().Set(maxSignal);
            }
        }

        private readonly byte m_requestParameter;
    }
}
