namespace DetectorControlPanel.UI.Microwave
{
    using Model;
    using Model.Microwave;
    using System;
    using System.Globalization;

    /// <summary>
    /// Microwave detector tab
    /// </summary>
    internal class SensorCtrl : TabViewCtrl
    {
        /// <summary>
        /// The microwave detector.
        /// </summary>
        private MicrowaveDetector m_detector;

        /// <summary>
        /// The mode.
        /// </summary>
        private Model.Mode m_mode;

        /// <summary>
        /// The hardware status.
        /// </summary>
        private HardwareStatus m_hardwareStatus;

        /// <summary>
        /// Initializes a new instance of the <see cref="SensorCtrl"/> class.
        /// </summary>
        public SensorCtrl()
        {
        }

        /// <summary>
        /// Gets or sets the microwave detector.
        /// </summary>
        /// <value>
        /// The detector.
        /// </value>
        public MicrowaveDetector Detector
        {
            get
            {
                return this.m_detector;
            }

            set
            {
                // Set this before InitializeModel. UninitializeModel unsubscribes from whatever
                // detector is current, so replacing it while initialized leaves handlers on the
                // old one.
                this.m_detector = value;
            }
        }

        /// <summary>
        /// Initializes the model.
        /// </summary>
        public override void InitializeModel()
        {
            base.InitializeModel();

            // This requires Detector to be set, or it throws. Handlers are attached before the
            // current values are read so that no change is missed.
            this.Detector.State.Mode.ValueChanged += this.OnDetectorModeChanged;
            this.Detector.State.HardwareStatus.ValueChanged += this.OnHardwareStatusChanged;
            this.Detector.Parameters.SetupMethod.ValueChanged += this.OnSetupMethodChanged;

            // Mode and hardware status are cached together so that UpdateStatus can combine them
            // whichever event fires.
            m_mode = this.Detector.State.Mode.Value;
            m_hardwareStatus = this.Detector.State.HardwareStatus.Value;

            this.UpdateStatus();
            this.UpdateSetupMethodText(this.Detector.Parameters.SetupMethod.Value);
        }

        /// <summary>
        /// Uninitializes the model.
        /// </summary>
        public override void UninitializeModel()
        {
            // Unsubscribing is skipped when no detector was assigned.
            if (this.Detector != null)
            {
                this.Detector.State.Mode.ValueChanged -= this.OnDetectorModeChanged;
                this.Detector.State.HardwareStatus.ValueChanged -= this.OnHardwareStatusChanged;
                this.Detector.Parameters.SetupMethod.ValueChanged -= this.OnSetupMethodChanged;
            }

            base.UninitializeModel();
        }

        /// <summary>
        /// Called when detector mode changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DetectorControlPanel.Model.PropertyChangedEventArgs{Mode}"/> instance containing the event data.</param>
        private void OnDetectorModeChanged(object sender, Model.PropertyChangedEventArgs<Mode> e)
        {
            m_mode = e.Value;
            this.UpdateStatus();
        }

        /// <summary>
        /// Called when hardware status changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DetectorControlPanel.Model.PropertyChangedEventArgs{HardwareStatus}"/> instance containing the event data.</param>
        private void OnHardwareStatusChanged(object sender, Model.PropertyChangedEventArgs<HardwareStatus> e)
        {
            m_hardwareStatus = e.Value;
            this.UpdateStatus();
        }

        /// <summary>
        /// Called when setup method changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DetectorControlPanel.Model.PropertyChangedEventArgs{Int32}"/> instance containing the event data.</param>
        private void OnSetupMethodChanged(object sender, Model.PropertyChangedEventArgs<int> e)
        {
            this.UpdateSetupMethodText(e.Value);
        }

        /// <summary>
        /// Updates the Microwave detector status: Mode or hardware failure.
        /// </summary>
        private void UpdateStatus()
        {
            // The Failure flag is refreshed on every update, so clearing a fault also clears the
            // tab's failure state.
            this.Failure = m_hardwareStatus.Failure;
            // A hardware failure takes priority: the mode is shown only when there is no failure.
            if (m_hardwareStatus.Failure)
            {
                this.Status = m_hardwareStatus.Description;
                this.ImageKey = "StatusWarning";
            }
            else
            {
                // Upper-casing with the invariant culture keeps the text the same under cultures
                // with special casing rules, such as the Turkish dotted i.
                this.Status = m_mode.ToString().ToUpper(CultureInfo.InvariantCulture);
                this.ImageKey = UiUtilities.GetImageKey(m_mode);
            }
        }

        /// <summary>
        /// Updates the set up method text.
        /// </summary>
        /// <param name="setupMethod">The setup method.</param>
        private void UpdateSetupMethodText(int setupMethod)
        {
            // Status2 holds the setup method independently of Status, so mode and failure changes
            // never overwrite it.
            this.Status2 = Model.Microwave.SetupMethod.ToString(setupMethod);
        }
    }
}
