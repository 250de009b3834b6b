/*
 * Holds the state that every detector model shares: identity, base parameters, power supply, bus
 * address, event log with its collected messages, and per-input location strings. Subclasses
 * supply the model info, build set-parameter requests, parse state packets and react to address
 * changes. A parameter change, for example, goes from SendSetParametersRequest through the
 * subclass's request factory into the communication command queue. Collected messages can be
 * written as tab-separated text, either to a given path or to a timestamped file in an EventLogs
 * folder beside the executable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DetectorControlPanel.Communication;
using DetectorControlPanel.Model.Relays;
using DetectorControlPanel.Protocol;
using DetectorControlPanel.UI;

namespace DetectorControlPanel.Model
{
    internal abstract class Detector
    {
        
        protected Detector(DetectorId detectorId, IDetectorCommunication communication)
        {
            m_detectorId = detectorId;
            m_baseParameters = new BaseDetectorParameters();
            m_communication = communication;
            m_powerSupply = new PowerSupply();
            

            m_detectorAddress = new EquatableProperty<byte>();
            // Address changes pass through the private handler below to the abstract overload, so
            // subclasses see only the new byte.
            m_detectorAddress.ValueChanged += OnDetectorAddressChanged;

            // The event log is a plain Property, so every Set raises ValueChanged, even when the
            // same message object is set again.
            m_eventLog = new Property<EventLogMessage>(-1);
            m_eventLogMessageCount = new EquatableProperty<int>();

            m_messages = new Dictionary<int, EventLogMessage>();
            m_location = new EquatableProperty<string>();

            m_inputLocations = new List<EquatableProperty<string>>();
            // Location starts as the first entry of InputLocations, and later inputs follow it.
            m_inputLocations.Add(m_location);

            RelaySettings = new EquatableProperty<RelayContactSettings>();
        }

        public IDetectorCommunication Communication
        {
            get { return m_communication; }
        }

        public DetectorId DetectorId
        {
            get { return m_detectorId; }
        }

        public abstract DetectorModelInfo ModelInfo
        {
            get;
        }

        public BaseDetectorParameters BaseParameters
        {
            get { return m_baseParameters; }
        }

        public Property<EventLogMessage> EventLog
        {
            get { return m_eventLog; }
        }

        public EquatableProperty<byte> DetectorAddress
        {
            get { return m_detectorAddress; }
        }

        public EquatableProperty<string> Location
        {
            get { return m_location; }
        }

        public IReadOnlyList<EquatableProperty<string>> InputLocations
        {
            get { return m_inputLocations; }
        }

        public EquatableProperty<int> EventLogMessageCount
        {
            get { return m_eventLogMessageCount; }
        }

        public Dictionary<int, EventLogMessage> Messages
        {
            get { return m_messages; }
        }

        public EquatableProperty<RelayContactSettings> RelaySettings { get; }

        public PowerSupply PowerSupply
        {
            get { return m_powerSupply; }
        }

        public void SendSetParametersRequest(ParameterSet parameterSet, int inputIndex)
        {
            var request = CreateSetParameterRequest(parameterSet, inputIndex);
            Communication.AddCommand(request);
        }

        /// <summary>
        /// Sets the message count back to 0 without raising ValueChanged and empties the collected
        /// messages. The event log, locations and parameters keep their values.
        /// </summary>
        public void Reset()
        {
            m_eventLogMessageCount.Reset();
            m_messages.Clear();
        }

        public void SaveMessages()
        {
            var fileName = GetFileNameForMessages();
            SaveMessages(fileName);
        }

        public void SaveMessages(string filePath)
        {
            // With no messages, DefaultIfEmpty makes Max return 0, the loop checks only id 0, and
            // the file is created empty. Ids missing from the dictionary are skipped, so stored
            // ids 5 and 2 produce two lines, 5 first.
            using (var writer = new StreamWriter(filePath))
            {
                // From the highest id down, so ids above the number of messages are written too.
                for (var id = m_messages.Keys.DefaultIfEmpty().Max(); id >= 0; id--)
                {
                    EventLogMessage message;
                    if (m_messages.TryGetValue(id, out message))
                    {
                        // Each line holds the id padded to four digits, the formatted timestamp
                        // and the text, separated by tabs. Id 7 starts with 0007.
                        writer.WriteLine("{0:0000}\t{1}\t{2}", message.Id,
                                         UiUtilities.FormatDateTime(message.TimeStamp), message.Message);
                    }
                }
                writer.Flush();
            }
        }


        protected abstract Request CreateSetParameterRequest(ParameterSet parameterSet, int inputIndex);

        public abstract void ParseState(IPacketReader reader);

        protected abstract void OnDetectorAddressChanged(byte address);

        /// <summary>
        /// The folder is created when missing. The file name embeds the current day, month, year,
        /// hours, minutes, seconds and milliseconds, so calls made in different milliseconds get
        /// different names.
        /// </summary>
        private string GetFileNameForMessages()
        {
            // Folder path
            var folderName = Path.Combine(
                Path.GetDirectoryName(Application.ExecutablePath)
                , "EventLogs");

            if (!Directory.Exists(folderName))
            {
                Directory.CreateDirectory(folderName);
            }

            // Folder + file path
            var filename = string.Format("EventLog{0:ddMMyyyy-HHmmssfff}.txt", DateTime.Now);
            return Path.Combine(folderName, filename);
        }

        private void OnDetectorAddressChanged(object sender, PropertyChangedEventArgs<byte> e)
        {
            OnDetectorAddressChanged(e.Value);
        }


        public void SetMaximalSignalBufferDivider()
        {
            // The request is sent for input index 0, and only when the cached divider differs from
            // 10. While the cached value is 10, calls send nothing.
            if (BaseParameters.SignalBufferDivider.Value != 10)
            {
                var ps = new ParameterSet();
                ps.SetParameter(DetectorParameterId.SignalBufferDivider, 10);
                SendSetParametersRequest(ps, 0);
            }
        }

        private readonly DetectorId m_detectorId;
        private readonly BaseDetectorParameters m_baseParameters;
        private readonly IDetectorCommunication m_communication;

        private readonly PowerSupply m_powerSupply;
        private readonly EquatableProperty<byte> m_detectorAddress;
        private readonly Property<EventLogMessage> m_eventLog;
        private readonly EquatableProperty<int> m_eventLogMessageCount;
        private readonly Dictionary<int, EventLogMessage> m_messages;
        private readonly EquatableProperty<string> m_location;

        /// <summary>
        /// Protected so that subclasses can append locations for further inputs after Location.
        /// </summary>
        protected readonly List<EquatableProperty<string>> m_inputLocations;
    }
}
