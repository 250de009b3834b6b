/*
 * Holds the serial port name, baud rate and detector address that polling is configured with.
 * Every baud rate assignment, including the default set in the constructor, is checked through the
 * control panel's AvailableBaudRates. The TypeConverter attributes let a property grid offer port
 * names and baud rates as drop-down lists.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.IO.Ports;
using DetectorControlPanel.Model;
using DetectorControlPanel.Protocol;

namespace DetectorControlPanel.Settings
{
    [DefaultProperty("PortName")]
    class CommunicationSettings
    {
        private const string DEFAULT_PORT_NAME = "COM1";
        private const int BAUD_RATE_DEFAULT = AvailableBaudRates.DefaultBaudRate;
		private readonly Model.ControlPanel m_controlPanel;

        private string m_portName;
        private int m_baudRate;
        private int m_detectorAddress;

		#region Ctors

        /// <summary>
        /// The control panel must be stored before BaudRate is assigned, since that setter calls
        /// through it. A null argument fails at that assignment.
        /// </summary>
        public CommunicationSettings(Model.ControlPanel controlPanel)
        {
			m_controlPanel = controlPanel;

            PortName = DEFAULT_PORT_NAME;
			BaudRate = BAUD_RATE_DEFAULT;
            // The address starts as DetectorAddress.Any and, unlike BaudRate, is never checked.
            m_detectorAddress = Protocol.DetectorAddress.Any.AsInt32;
        }

        #endregion

        #region Public

		[TypeConverter(typeof(SerialPortNameConverter))]
		public string PortName
        {
            get
            {
                return m_portName;
            }
            set
            {
                // A null or empty name falls back to the default. For example, assigning "" leaves
                // PortName as "COM1".
                if (string.IsNullOrEmpty(value))
                {
                    m_portName = DEFAULT_PORT_NAME;
                    return;
                }

                m_portName = value;
            }
        }

		[TypeConverter(typeof(BaudRateConverter))]
		public int BaudRate
		{
			get
			{
				return m_baudRate;
			}
			set
			{
				// Validation runs before the store, so if ValidateBaudRate throws, the previous
				// rate is kept.
				m_controlPanel.AvailableBaudRates.ValidateBaudRate(value);
				m_baudRate = value;
			}
		}

		public int DetectorAddress
        {
            get
            {
                return m_detectorAddress;
            }
            set
            {
                m_detectorAddress = value;
            }
        }

        #endregion
    }
}
