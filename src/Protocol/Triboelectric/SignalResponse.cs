/*
 * Parses triboelectric signal samples. The echoed argument is checked and split into an input
 * index (tens) and a band (units). Every two-byte value after the 13-byte header becomes a sample,
 * stored with the reply's time stamp on that input.
 */
using System.Collections.Generic;
using DetectorControlPanel.Model.Triboelectric;
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol.Triboelectric
{
    static class SignalResponse
    {
        public const int MinimalRawDataSize = 13;

        public static void ParseSignalResponse(IPacketReader reader, DetectorControlPanel.Model.Triboelectric.TriboelectricDetector detector, 
            byte requestParameter)
        {
            var param = reader.ReadByte(0);
            if (param != requestParameter)
            {
                throw new ProtocolException(string.Format("Unexpected sensor number: {0}", param));
            }

            // A reply of 13 bytes or fewer is accepted after the echo check and changes nothing.
            if (reader.DataSize <= MinimalRawDataSize)
            {
                return;
            }

            // For example, argument 32 gives index 2 here and, below, remainder 2, which is band
            // F2.
            var inputIndex = param / 10 - 1;

            if (inputIndex < 0 || inputIndex >= detector.Inputs.Count)
            {
                throw new ProtocolException(string.Format("Unexpected input index {0}", inputIndex));
            }

            FrequencyBand frequencyBand;
            var paramMod = param % 10;
            switch (paramMod)
            {
                case 1:
                    frequencyBand = FrequencyBand.F1;
                    break;
                case 2:
                    frequencyBand = FrequencyBand.F2;
                    break;
                default:
                    throw new ProtocolException(string.Format("Unexpected frequency band {0}", paramMod));
            }

            var values = new List<double>();
            // With 19 data bytes the values come from offsets 13, 15 and 17, giving three samples.
            for (int i = SignalResponse.MinimalRawDataSize; i < reader.DataSize; i += 2) 
            {
                var rawValue = reader.ReadUInt16(i);
                values.Add(rawValue);
            }

            var signal = new SignalInfo(frequencyBand, reader.TimeStamp, values.ToArray());
            detector.Inputs[inputIndex].Signal.Set(signal);
        }
    }
}
