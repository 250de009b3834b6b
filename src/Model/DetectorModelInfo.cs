/*
 * Describes a detector model. A subclass supplies the model name, and the base class turns the
 * stored operating type into display text.
 */
using DetectorControlPanel.Properties;

namespace DetectorControlPanel.Model
{
    internal abstract class DetectorModelInfo
    {
        private readonly OperatingTypeId m_operatingType;

        protected DetectorModelInfo(OperatingTypeId operatingType)
        {
            m_operatingType = operatingType;
        }

        public abstract string ModelName
        {
            get;
        }

        public string OperatingType
        {
            get { return GetOperatingTypeDescription(); }
        }

        public OperatingTypeId OperatingTypeId
        {
            get { return m_operatingType; }
        }

        /// <summary>
        /// Known types map to fixed English names. Any other value falls through to the default,
        /// which prints the enum value's name or number after Unknown.
        /// </summary>
        protected virtual string GetOperatingTypeDescription()
        {
            switch (m_operatingType)
            {
                case OperatingTypeId.Wirewave:
                    return "Wirewave";

                case OperatingTypeId.Microwave:
                    return "Microwave";

                case OperatingTypeId.Triboelectric:
                    return "Triboelectric";

                default:
                    return string.Format("Unknown {0}", OperatingTypeId);
            }
        }
    }
}
