/*
 * Decodes a microwave detector's signal response packet. It checks the sensor byte and maps the
 * gain code, raising ProtocolException if either is invalid. When the packet is longer than the
 * 13-byte header, it converts the thresholds, the average level and each 16-bit sample into
 * millivolts and stores them on the detector as one SignalInfo.
 */
using System;
using System.Collections.Generic;
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model.Microwave;

namespace DetectorControlPanel.Protocol.Microwave
{
    static class SignalResponse
    {
        public const int MinimalRawDataSize = 13;

        /// <summary>
        /// Gain codes 0 to 7 map to multipliers, and any other byte has no entry, which is turned
        /// into a ProtocolException below.
        /// </summary>
        static readonly Dictionary<byte, int> m_byteToGainMap =
            new Dictionary<byte, int> { { 0, 1 }, { 1, 2 }, { 2, 5 }, { 3, 10 }, { 4, 20 }, { 5, 50 }, { 6, 100 }, { 7, 200 } };

        public static void ParseSignalResponse(
            IPacketReader reader,
            MicrowaveDetector detector
            )
        {
            byte sensorNumber = reader.ReadByte(0);
            if (sensorNumber != 0x0B)
            {
                throw new ProtocolException(String.Format("Unexpected sensor number: {0}", sensorNumber));
            }

            // The gain is validated before the size test, so even a short packet with an unknown
            // gain code fails.
            byte rawGain = reader.ReadByte(9);
            int gain;
            try
            {
                gain = m_byteToGainMap[rawGain];
            }
            catch (KeyNotFoundException)
            {
                throw new ProtocolException(String.Format("Unknown gain: {0}", rawGain));
            }

            // Returns before detector.Signal.Set is called, so a short packet stores nothing.
            if (reader.DataSize <= MinimalRawDataSize)
            {
                //-- in normal mode signal response DataSize can't be so small
                // we are in Digital FS mode/ S&Analysis Panel
                return;
            }

            // Offsets 3, 5 and 7 hold the thresholds, 9 the gain code and 11 the average level,
            // and the samples start at 13.
            ushort rawPositiveThreshold = reader.ReadUInt16(3);
            double analogPositiveThreshold = GetAnalogValue(rawPositiveThreshold, gain);

            ushort rawSmallThreshold = reader.ReadUInt16(5);
            double analogSmallThreshold = GetAnalogValue(rawSmallThreshold, gain);

            ushort rawBigThreshold = reader.ReadUInt16(7);
            double analogBigThreshold = GetAnalogValue(rawBigThreshold, gain);

            ushort rawAverageSignalLevel = reader.ReadUInt16(11);
            double analogAverageSignalLevel = GetAnalogValue(rawAverageSignalLevel, gain);

            Logger.SignalLog.InfoFormat(
                "Digital signal: Savg({0}), PL({1}), LL({2}), HL({3}), gain({4})",
                rawAverageSignalLevel, rawPositiveThreshold, rawSmallThreshold, rawBigThreshold, gain);

            var digitalSignal = new List<double>();
            // Reads one sample per two bytes, so a DataSize of 19 reads offsets 13, 15 and 17 and
            // gives three samples.
            for (int i = MinimalRawDataSize; i < reader.DataSize; i += 2)
            {
                double analogSignal = GetAnalogValue(reader.ReadUInt16(i), gain);
                digitalSignal.Add(analogSignal);
            }

            var signal = new SignalInfo(
                reader.TimeStamp,
                digitalSignal.ToArray(),
                analogAverageSignalLevel,
                analogPositiveThreshold,
                analogSmallThreshold,
                analogBigThreshold
                );

            detector.Signal.Set(signal);

            Logger.SignalLog.InfoFormat(
                "Analog signal: Savg({0:F2}), PL({1:F2}), LL({2:F2}), HL({3:F2})",
                signal.AverageSignalLevel, signal.PositiveThreshold, signal.SmallThreshold, signal.BigThreshold
                );
        }

        /// <summary>
        /// Multiplies by gain and by 1000 for millivolts, so a raw value of 1000 with gain 2 gives
        /// about 85.45 mV.
        /// </summary>
        static double GetAnalogValue(ushort raw, int gain)
        {
            //-- ADC step in volts, where (2.8 / (2^16 - 1)) = (full range / ADC discretization)
            const double adcStep = 4.272526131074998e-05;

            //-- millivolts per gain 1
            return raw * adcStep * gain * 1000;
        }
    }
}
