/*
 * Holds a detector's gain and its latest signal readings: level, average level and noise.
 */
namespace DetectorControlPanel.Model
{
    internal class SignalLevelInfo
    {
        public Property<int> Gain
        {
            get { return m_gain; }
        }

        public Property<SignalDetails> Signal
        {
            get { return m_signal; }
        }

        /// <summary>
        /// Gain is exposed as Property&lt;int&gt; but created as an EquatableProperty, so its
        /// overridden ShouldNotify still suppresses repeated values.
        /// </summary>
        private readonly EquatableProperty<int> m_gain = new EquatableProperty<int>();
        /// <summary>
        /// SignalDetails does not implement IEquatable, so it can only be held in a plain Property,
        /// which notifies on every Set.
        /// </summary>
        private readonly Property<SignalDetails> m_signal = new Property<SignalDetails>();
    }

    internal struct SignalDetails
    {
        public SignalDetails(double level, double levelAvg, double noise)
        {
            m_level = level;
            m_levelAvg = levelAvg;
            m_noise = noise;
        }

        public double Level
        {
            get { return m_level; }
        }

        public double LevelAvg
        {
            get { return m_levelAvg; }
        }

        public double Noise
        {
            get { return m_noise; }
        }

        private readonly double m_level;
        private readonly double m_levelAvg;
        private readonly double m_noise;
    }
}
