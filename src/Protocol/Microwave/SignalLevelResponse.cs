/*
 * Decodes a microwave signal-level reply. The supply voltage comes from the two bytes at offset 1,
 * and the gain code at offset 14 is mapped to a multiplier. Three raw levels are then converted
 * through the detector's ADC with that gain, stored as signal details and logged.
 */
using System;
using System.Collections.Generic;
using DetectorControlPanel.Model;
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol.Microwave
{
    static class SignalLevelResponse
    {
        /// <summary>
        /// Maps each gain code to its multiplier, for example code 3 to 10 and code 7 to 200; only
        /// codes 0 to 7 are known.
        /// </summary>
        static readonly Dictionary<byte, int> m_byteToGainMap = new Dictionary<byte, int>
        {
            { 0, 1 },
            { 1, 2 },
            { 2, 5 },
            { 3, 10 },
            { 4, 20 },
            { 5, 50 },
            { 6, 100 },
            { 7, 200 }
        };

        public static void ParseResponseData(IPacketReader reader, Model.Microwave.MicrowaveDetector detector)
        {
            var powerSupply = GetPowerSupply(reader.ReadUInt16(1));
            detector.PowerSupply.Voltage.Set(powerSupply);

            var gainId = reader.ReadByte(14);
            var levelAvgInMvRaw = reader.ReadUInt16(3);
            var levelInMvRaw = reader.ReadUInt16(5);
            var levelMaxInMvRaw = reader.ReadUInt16(11);
            int gain;
            try
            {
                gain = m_byteToGainMap[gainId];
            }
            catch (KeyNotFoundException)
            {
                throw new ProtocolException(string.Format("Unknown gain: {0}", gainId));
            }

            detector.SignalLevel.Gain.Set(gain);
            var levelAvg = detector.Adc.ConvertToAnalog(levelAvgInMvRaw, gain);
            var level = detector.Adc.ConvertToAnalog(levelInMvRaw, gain);
            var levelMax = detector.Adc.ConvertToAnalog(levelMaxInMvRaw, gain);

            var signal = new SignalDetails(level, levelAvg, levelMax);
            detector.SignalLevel.Signal.Set(signal);

            Logger.SignalLog.InfoFormat("Signal level: Savg({0:F2}), S({1:F2})",
                signal.LevelAvg, signal.Level);
        }

        static double GetPowerSupply(UInt16 rawValue)
        {
            // For example, a raw reading of 1000 gives 1000 * 0.00322265625 / 0.0697674... which
            // is about 46.19.
            const double Coeff = 0.06976744186046512;
            return rawValue * 0.00322265625 / Coeff;
        }
    }
}
