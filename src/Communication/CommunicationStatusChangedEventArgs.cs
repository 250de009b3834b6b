/*
 * Carries a change in link state to event handlers. The address-and-type constructor always
 * reports Connected. The status-only constructor sets just the status. The exception constructor
 * reports Disconnected and keeps the error. Any field the chosen constructor does not set keeps
 * its default value: a null error, address 0 and the default device type.
 */
using DetectorControlPanel.Protocol;
using System;

namespace DetectorControlPanel.Communication
{
	class CommunicationStatusChangedEventArgs : EventArgs
	{
		private readonly CommunicationStatus m_communicationStatus;
		private readonly Exception m_error;
		private readonly byte m_detectorAddress;
		private readonly DeviceTypeId m_deviceTypeId;

		public CommunicationStatusChangedEventArgs(byte address, DeviceTypeId typeId)
		{
			m_communicationStatus = CommunicationStatus.Connected;
			m_detectorAddress = address;
			m_deviceTypeId = typeId;
		}

		public CommunicationStatusChangedEventArgs(CommunicationStatus status)
		{
			m_communicationStatus = status;
		}

		public CommunicationStatusChangedEventArgs(Exception error)
			: this(CommunicationStatus.Disconnected)
		{
			m_error = error;
		}

		public CommunicationStatus CommunicationStatus
		{
			get { return m_communicationStatus; }
		}

		public Exception Error
		{
			get { return m_error; }
		}

		public byte DetectorAddress
		{
			get { return m_detectorAddress; }
		}

		public DeviceTypeId DeviceTypeId
		{
			get { return m_deviceTypeId; }
		}
	}
}
