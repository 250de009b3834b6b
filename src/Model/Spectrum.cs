/*
 * Holds the current and maximum signal arrays for one sensor, whose id becomes the Index of both
 * properties. Arrays do not implement IEquatable, so each property is plain and every Set
 * notifies.
 */
namespace DetectorControlPanel.Model
{
    internal class Spectrum
    {
        public Spectrum(int sensorId)
        {
            m_currentSignal = new Property<ushort[]>(sensorId);
            m_maxSignal = new Property<ushort[]>(sensorId);
        }

        public Property<ushort[]> GetCurrentSignal()
        {
            return m_currentSignal;
        }

        public Property<ushort[]> GetMaxSignal()
        {
            return m_maxSignal;
        }

        

        private readonly Property<ushort[]> m_currentSignal;
        private readonly Property<ushort[]> m_maxSignal;
    }
}
