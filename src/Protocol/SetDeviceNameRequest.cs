/*
 * Writes a new location name for a detector, or for one of its inputs, into a fixed 100-byte
 * payload and parses the echoed names with the device-name parser. With fewer than two inputs the
 * name goes at offset 0. Otherwise every input's name is written into its own slot, using the
 * stored name for each input except the chosen one.
 */
using System;
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol
{
    class SetDeviceNameRequest : DetectorRequest<Model.Detector>
    {
        public SetDeviceNameRequest(Model.Detector d, string description, int inputIndex) : 
            base(d, CommandID.SetDeviceName, CommandResponseID.DeviceName)
        {
            if (description == null)
            {
                throw new ArgumentNullException(nameof(description));
            }
            // The limit comes from the detector, and checking it here means an oversize name is
            // refused when the request is built rather than when it is sent.
            m_maxLocationLength = DeviceNameRequest.GetMaxLocationLength(Detector);
            if (description.Length > m_maxLocationLength)
            {
                throw new ArgumentException(string.Format("The length must me not greater than {0}",
                    m_maxLocationLength), nameof(description));
            }
            m_description = description;
            m_inputIndex = inputIndex;
        }

        public override byte DataSize
        {
            get { return MaxLength; }
        }

        public override void WriteData(IPacketWriter writer)
        {
            if (Detector.InputLocations.Count < 2)
            {
                writer.WriteString(0, m_description.Length, m_description);
            }
            else
            {
                // If m_inputIndex matches no input, this loop writes only the stored names.
                for (var i = 0; i < Detector.InputLocations.Count; ++i)
                {
                    string description;
                    if (m_inputIndex == i)
                    {
                        description = m_description;
                    }
                    else
                    {
                        description = Detector.InputLocations[i].Value;
                    }
                    // Each name starts at i * m_maxLocationLength. For example, a limit of 20 puts
                    // input 2's name at byte 40.
                    writer.WriteString(i * m_maxLocationLength, description.Length, description);
                }
            }
        }

        protected override bool IsValidResponseDataSize(int readerDataSize)
        {
            // Any reply of at least 5 bytes is passed on to the device-name parser.
            return readerDataSize >= 5;
        }

        protected override void ParseResponseData(IPacketReader reader)
        {
            DeviceNameRequest.ParseResponseData(reader, Detector);
        }

        const int MaxLength = 100;
        readonly string m_description;
        readonly int m_inputIndex;
        private readonly int m_maxLocationLength;
    }
}
