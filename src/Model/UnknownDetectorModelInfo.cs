/*
 * Model info for unrecognized devices. The base class receives OperatingTypeId.Unknown, while the
 * name and description show the raw numbers, so model 7 reads Unknown (7).
 */
using DetectorControlPanel.Properties;

namespace DetectorControlPanel.Model
{
    internal class UnknownDetectorModelInfo : DetectorModelInfo
    {
        public UnknownDetectorModelInfo(int operatingType, int model) : base(OperatingTypeId.Unknown)
        {
            m_operatingType = operatingType;
            m_model = model;
        }

        public override string ModelName
        {
            get { return string.Format("Unknown ({0})", m_model); }
        }

        /// <summary>
        /// Replaces the base switch, so the raw operating type number is shown instead of the enum
        /// value.
        /// </summary>
        protected override string GetOperatingTypeDescription()
        {
            return string.Format("Unknown ({0})", m_operatingType);
        }

        private readonly int m_operatingType;
        private readonly int m_model;
    }
}
