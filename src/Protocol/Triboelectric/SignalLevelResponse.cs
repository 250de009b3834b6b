/*
 * Decodes a triboelectric signal-level reply. The supply voltage is stored for any reply. Overcome
 * and destruction levels, resistance and temperature are stored on the input only when the reply's
 * sensor byte matches the requested one.
 */
using System;
using DetectorControlPanel.Model;
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol.Triboelectric
{
    static class SignalLevelResponse
    {
        public static void ParseResponseData(IPacketReader reader, DetectorControlPanel.Model.Triboelectric.TriboelectricDetector detector, int sensorId)
        {
            var sensor = reader.ReadByte(0);
            var powerSupplyRaw = reader.ReadUInt16(1);
            var overcomeValue = reader.ReadUInt16(3);
            var destructionValue = reader.ReadUInt16(7);
            var powerSupply = GetPowerSupply(powerSupplyRaw);
            detector.PowerSupply.Voltage.Set(powerSupply);

            // A reply for another sensor is not treated as an error; it only updates the voltage.
            if (sensor != sensorId)
            {
                return;
            }

            var resistance = GetResistance(reader.ReadUInt16(13));
            var temperatureRaw = reader.ReadByte(15);
            var temperatureFraction = reader.ReadByte(16);
            var temperature = GetTemperature(temperatureRaw, temperatureFraction);

            var input = detector.Inputs[sensorId - 1];
            input.OvercomeLevel.Set(overcomeValue);
            input.DestructionLevel.Set(destructionValue);
            input.Resistance.Set(resistance);
            input.Temperature.Set(temperature);
        }

        static double GetPowerSupply(UInt16 rawValue)
        {
            const double Coeff = 0.06976744186046512;
            return rawValue * 0.00322265625 / Coeff;
        }

        static double GetResistance(int rawValue)
        {
            // Capping at 3475 keeps the divisor at least 0.02, whereas at 3500 it would reach
            // zero. For example, a raw 1000 gives (813.24 - 13.16) / 2.0, which is about 400.04.
            rawValue = Math.Min(rawValue, 3475);
            return (0.81324 * rawValue - 13.16) / (2.8 - 0.0008 * rawValue);
        }

        static double GetTemperature(int rawTemperature, int fractionalPart)
        {
            // Bit 7 is the sign and bits 0 to 6 are the whole degrees, so 0x85 gives -5 and 0x05
            // gives 5.
            var negative = (rawTemperature & 0x80) != 0;
            const int temperatureMask = 0x7F;
            var rawValue = rawTemperature & temperatureMask;
            return negative ? -rawValue : rawValue;
        }
    }
}
