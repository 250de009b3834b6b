/*
 * Holds one detector's parameter values as separate EquatableProperty<int> instances on top of
 * RawParametersData. Views can therefore subscribe to each value and are notified only when it
 * changes. Every value reads 0 until something sets it. OnlyThresholdHL is derived rather than
 * stored: it reads the current setup method each time it is asked.
 */
using DetectorControlPanel.Protocol;

namespace DetectorControlPanel.Model
{
    internal class DetectorParameters : RawParametersData
    {
        public DetectorParameters()
        {
            m_unitID = new EquatableProperty<int>();

            m_setupMethod = new EquatableProperty<int>();
            m_zoneLength = new EquatableProperty<int>();
            m_sensitivity = new EquatableProperty<int>();
            
            
            m_thresholdPL = new EquatableProperty<int>();
            m_thresholdLL = new EquatableProperty<int>();
            m_thresholdHL = new EquatableProperty<int>();
            m_minimalOvercomingSpeed = new EquatableProperty<int>();
            m_maximalOvercomingSpeed = new EquatableProperty<int>();
        }

        
        public EquatableProperty<int> UnitId
        {
            get { return m_unitID; }
        }

        /// <summary>
        /// True only while the setup method equals Microwave.SetupMethod.Special2. This member
        /// raises no event of its own, so code that needs to track it must listen to SetupMethod.
        /// </summary>
        public bool OnlyThresholdHL
        {
            get { return (m_setupMethod.Value == Microwave.SetupMethod.Special2); }
        }


        public EquatableProperty<int> SetupMethod
        {
            get { return m_setupMethod; }
        }

        public EquatableProperty<int> ZoneLength
        {
            get { return m_zoneLength; }
        }

        public EquatableProperty<int> Sensitivity
        {
            get { return m_sensitivity; }
        }


        public EquatableProperty<int> ThresholdPL
        {
            get { return m_thresholdPL; }
        }

        public EquatableProperty<int> ThresholdLL
        {
            get { return m_thresholdLL; }
        }

        public EquatableProperty<int> ThresholdHL
        {
            get { return m_thresholdHL; }
        }

        public EquatableProperty<int> MinimalOvercomingSpeed
        {
            get { return m_minimalOvercomingSpeed; }
        }

        public EquatableProperty<int> MaximalOvercomingSpeed
        {
            get { return m_maximalOvercomingSpeed; }
        }

        private readonly EquatableProperty<int> m_unitID;

        /// <summary>
        /// SetupMethod is the only value that another member reads, so changing it also changes
        /// OnlyThresholdHL.
        /// </summary>
        private readonly EquatableProperty<int> m_setupMethod;
        private readonly EquatableProperty<int> m_zoneLength;
        private readonly EquatableProperty<int> m_sensitivity;
        private readonly EquatableProperty<int> m_thresholdPL;
        private readonly EquatableProperty<int> m_thresholdLL;
        private readonly EquatableProperty<int> m_thresholdHL;
        private readonly EquatableProperty<int> m_minimalOvercomingSpeed;
        private readonly EquatableProperty<int> m_maximalOvercomingSpeed;

       

        
    }
}
