/*
 * Linear scaling from integer converter readings to analog values, where each digital step is
 * worth the maximal analog value divided by the maximal digital value.
 */
namespace DetectorControlPanel.Model
{
    class ADC
    {        
        readonly int m_maximalDigitalValue;
        readonly double m_maximalAnalogValue;

        public ADC(int maximalDigitalValue, double maximalAnalogValue)
        {
            m_maximalDigitalValue = maximalDigitalValue;
            m_maximalAnalogValue = maximalAnalogValue;        
        }
        
        public double Granularity
        {
            get
            {
                return m_maximalAnalogValue / m_maximalDigitalValue;
            }
        }

        /// <summary>
        /// Scales first and then divides by gain, so a reading of 100 with a step of 0.01 and gain
        /// 2 gives 0.5.
        /// </summary>
        public double ConvertToAnalog(int adcReading, int gain = 1)
        {          
            return adcReading * (m_maximalAnalogValue / m_maximalDigitalValue) / gain;
        }
    }

}
