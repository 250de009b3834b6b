/*
 * Builds and owns the single active detector model for the connected device. The constructor
 * creates one DetectorId and one Polling object, and every detector receives that same Polling as
 * its communication channel, so commands queued by any detector go through it. CreateDetector
 * picks a detector class from the operating type stored in DetectorId, queues startup commands and
 * regular requests, and raises DetectorCreated. DestroyDetector detaches the detector and raises
 * DetectorDestroyed. Initialize and Uninitialize attach and detach the device-type listener, and
 * Dispose releases Polling once.
 */
using System;

using DetectorControlPanel.Model.Microwave;
using DetectorControlPanel.Model.Microwave.Presets;
using DetectorControlPanel.Model.Triboelectric;
using DetectorControlPanel.Model.Triboelectric.Presets;
using DetectorControlPanel.Protocol;

namespace DetectorControlPanel.Model
{
    internal class ControlPanel : IDisposable
    {
        
        public ControlPanel()
        {
            PresetsCollection = new SensitivityPresetsCollection();
            TriboFenceTypesPresets = new FenceTypePresets();
            AvailableBaudRates = new AvailableBaudRates();

            m_detectorId = new DetectorId();
            // Polling shares this DetectorId instance with every detector created later.
            m_polling = new Polling(m_detectorId);
            
            m_detector = null;
            m_disposed = false;
        }

        ~ControlPanel()
        {
            // The finalizer passes false so that Polling, a managed object that may already have
            // been finalized, is not touched.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Initialize()
        {
            m_detectorId.DeviceType.ValueChanged += OnDetectorTypeChanged;
        }

        public void Uninitialize()
        {
            m_detectorId.DeviceType.ValueChanged -= OnDetectorTypeChanged;
            DestroyDetector();
        }

        protected virtual void Dispose(bool disposing)
        {
            // After the first call the flag turns any further Dispose call into a no-op.
            if (m_disposed)
                return;
            if (disposing)
            {
                //disposing managed resources
                m_polling?.Dispose();
            }
            m_disposed = true;
        }

        
        public event EventHandler<DetectorCreatedEventArgs> DetectorCreated;

        public event EventHandler DetectorDestroyed;

        public Polling Polling
        {
            get { return m_polling; }
        }

        internal void CreateDetector(byte detectorAddress, DeviceTypeId deviceTypeId)
        {
            // The current detector is torn down first, so handlers see DetectorDestroyed before
            // the new DetectorCreated, and the old event-log subscription is removed.
            if (m_detector != null)
            {
                DestroyDetector();
            }


            // The class is chosen from the stored device type. Any operating type other than
            // microwave or triboelectric gets a GenericDetector.
            var deviceId = m_detectorId.DeviceType.Value;
            switch (deviceId.OperatingTypeId)
            {
                case (int)OperatingTypeId.Microwave:
                    m_detector = CreateMicrowaveDetector();
                    break;

                case (int)OperatingTypeId.Triboelectric:
                    m_detector = CreateTriboelectricDetector();
                    break;

                default:
                    m_detector = new GenericDetector(m_detectorId, m_polling);
                    break;
            }

            // The address property starts at 0, so an address of 0 raises no ValueChanged and the
            // subclass's OnDetectorAddressChanged is not called. Other values reach it through the
            // property's AsyncOperation, so that call may run after this method returns.
            m_detector.DetectorAddress.Set(detectorAddress);

            // OnEventLogMessage copies each message from this detector's event log into its
            // Messages dictionary.
            m_detector.EventLog.ValueChanged += OnEventLogMessage;

            // Every detector type gets these two one-off commands, queued after any commands the
            // type-specific factory already added.
            m_detector.Communication.AddCommand(new DeviceNameRequest(m_detector));
            m_detector.Communication.AddCommand(new GetRelayStatusRequest(m_detector));

            if (null != DetectorCreated)
            {
                var e = new DetectorCreatedEventArgs(m_detector);
                DetectorCreated(this, e);
            }
        }

        public void DestroyDetector()
        {
            // The old detector's event-log handler is removed before the reference is dropped.
            // When no detector exists, DetectorDestroyed is still raised.
            if (m_detector != null)
                m_detector.EventLog.ValueChanged -= OnEventLogMessage;

            if (null != DetectorDestroyed)
                DetectorDestroyed(this, EventArgs.Empty);

            m_detector = null;
        }

        public SensitivityPresetsCollection PresetsCollection { get; }

        public AvailableBaudRates AvailableBaudRates { get; }

        public FenceTypePresets TriboFenceTypesPresets { get; }

        private Detector CreateMicrowaveDetector()
        {
            var microwaveDetector = new MicrowaveDetector(m_detectorId, m_polling, PresetsCollection);

            // A microwave detector reads its parameters once as a command. It then reads them
            // again in every regular cycle, together with its state and signal level.
            microwaveDetector.Communication.AddCommand(new Protocol.Microwave.DetectorParametersRequest(microwaveDetector));

            microwaveDetector.Communication.AddRegularRequest(new DeviceStateRequest(microwaveDetector, 1, 1));
            microwaveDetector.Communication.AddRegularRequest(new Protocol.Microwave.SignalLevelRequest(microwaveDetector));
            microwaveDetector.Communication.AddRegularRequest(new Protocol.Microwave.DetectorParametersRequest(microwaveDetector));

            return microwaveDetector;
        }

        private Detector CreateTriboelectricDetector()
        {
            var triboModel = new TriboelectricDetector(m_detectorId, m_polling, TriboFenceTypesPresets);

            // Triboelectric requests span inputs 1 to Inputs.Count, so a detector with 4 inputs
            // passes 1 and 4 to each of the three requests.
            triboModel.Communication.AddRegularRequest(new Protocol.Triboelectric.DetectorParametersRequest(triboModel, 1, triboModel.Inputs.Count));
            triboModel.Communication.AddRegularRequest(new DeviceStateRequest(triboModel, 1, triboModel.Inputs.Count));
            triboModel.Communication.AddRegularRequest(new Protocol.Triboelectric.SignalLevelRequest(triboModel, 1, triboModel.Inputs.Count));

            return triboModel;
        }

        private void OnDetectorTypeChanged(object sender, PropertyChangedEventArgs<DeviceTypeId> e)
        {
        }

        private void OnEventLogMessage(object sender, PropertyChangedEventArgs<EventLogMessage> e)
        {
            // Messages are keyed by id, so a message whose id is already stored replaces the
            // earlier one. Messages that arrive while no detector exists are dropped.
            if (m_detector != null)
            {
                m_detector.Messages[e.Value.Id] = e.Value;
            }
        }

        private readonly Polling m_polling;
        private Detector m_detector;
        private readonly DetectorId m_detectorId;

        private bool m_disposed;
    }
}
