/*
 * Holds a detector's live state: mode, three threshold-exceeded flags and hardware status. Each is
 * an EquatableProperty, so repeated identical reports raise no event. Mode starts as
 * default(Mode), which equals Mode.Normal, and the flags start false.
 */
using DetectorControlPanel.Model.Microwave;

namespace DetectorControlPanel.Model
{
    internal class DetectorState
    {
        public DetectorState()
        {
            Mode = new EquatableProperty<Mode>();

            ThresholdExceededHL = new EquatableProperty<bool>();
            ThresholdExceededLL = new EquatableProperty<bool>();
            ThresholdExceededPL = new EquatableProperty<bool>();

            HardwareStatus = new EquatableProperty<HardwareStatus>();
        }

        public EquatableProperty<Mode> Mode { get; }

        public EquatableProperty<bool> ThresholdExceededPL { get; }

        public EquatableProperty<bool> ThresholdExceededLL { get; }

        public EquatableProperty<bool> ThresholdExceededHL { get; }

        public EquatableProperty<HardwareStatus> HardwareStatus { get; }
    }
}
