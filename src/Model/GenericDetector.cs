/*
 * Fallback detector model that ControlPanel creates when the operating type is neither microwave
 * nor triboelectric. It reports an unknown model built from the raw type numbers, and its state
 * parsing and address handling do nothing.
 */
using System;

using DetectorControlPanel.Protocol;

namespace DetectorControlPanel.Model
{
    internal class GenericDetector : Detector
    {
        public GenericDetector(DetectorId detectorId, DetectorControlPanel.Communication.IDetectorCommunication communication)
            : base(detectorId, communication)
        {
            // The operating type and model code are read once here, so later changes to DeviceType
            // do not update this detector's model info.
            m_modelInfo = new UnknownDetectorModelInfo(detectorId.DeviceType.Value.OperatingTypeId,
                                                       detectorId.DeviceType.Value.ModelCode);
        }

        public override DetectorModelInfo ModelInfo
        {
            get { return m_modelInfo; }
        }

        protected override Request CreateSetParameterRequest(ParameterSet parameterSet, int inputIndex)
        {
            throw new NotImplementedException();
        }

        public override void ParseState(DetectorControlPanel.Communication.IPacketReader reader)
        {
            
        }

        protected override void OnDetectorAddressChanged(byte address)
        {
            
        }

        private readonly UnknownDetectorModelInfo m_modelInfo;
    }
}
