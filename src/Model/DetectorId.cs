/*
 * Groups the identity values of a device: software version, serial number, device type and two
 * descriptions. Each is an EquatableProperty, so listeners hear only real changes. ControlPanel
 * shares one instance with Polling and every detector, and it listens to DeviceType.
 */
using DetectorControlPanel.Protocol;

namespace DetectorControlPanel.Model
{
    internal class DetectorId
    {
        private readonly EquatableProperty<System.Version> m_softwareVersion;
        private readonly EquatableProperty<SerialNumber> m_serialNumber;
        private readonly EquatableProperty<DeviceTypeId> m_deviceTypeId;
        private readonly EquatableProperty<string> m_deviceTypeDescription;
        private readonly EquatableProperty<string> m_deviceOutputDescription;

        public DetectorId()
        {
            m_softwareVersion = new EquatableProperty<System.Version>();
            m_serialNumber = new EquatableProperty<SerialNumber>();
            m_deviceTypeId = new EquatableProperty<DeviceTypeId>();
            m_deviceTypeDescription = new EquatableProperty<string>();
            m_deviceOutputDescription = new EquatableProperty<string>();
        }

        public EquatableProperty<System.Version> SoftwareVersion
        {
            get { return m_softwareVersion; }
        }

        public EquatableProperty<SerialNumber> SerialNumber
        {
            get { return m_serialNumber; }
        }

        public EquatableProperty<DeviceTypeId> DeviceType
        {
            get { return m_deviceTypeId; }
        }

        public EquatableProperty<string> DeviceTypeDescription
        {
            get { return m_deviceTypeDescription; }
        }

        public EquatableProperty<string> DeviceOutputDescription
        {
            get { return m_deviceOutputDescription; }
        }

        /// <summary>
        /// Returns every value to its default without raising ValueChanged, so displays keep
        /// showing the old values. A later Set of that same old value then counts as a change and
        /// does notify.
        /// </summary>
        public void Reset()
        {
            m_softwareVersion.Reset();
            m_serialNumber.Reset();
            m_deviceTypeId.Reset();
            m_deviceTypeDescription.Reset();
            m_deviceOutputDescription.Reset();
        }
    }
}
