/*
 * Holds the supply voltage and the low-voltage flag. Both are EquatableProperty instances, so
 * repeated values raise no event, even though Voltage is exposed as Property<double>.
 */
namespace DetectorControlPanel.Model
{
    internal class PowerSupply
    {
        public PowerSupply()
        {
            Voltage = new EquatableProperty<double>();
            LowVoltage = new EquatableProperty<bool>();
        }

        public Property<double> Voltage { get; }

        public EquatableProperty<bool> LowVoltage { get; }
    }
}
