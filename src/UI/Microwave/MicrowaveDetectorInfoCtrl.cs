namespace DetectorControlPanel.UI.Microwave
{
    using Model.Microwave;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Properties;
    
    /// <summary>
    /// Displays necessary Microwave detector information which is used in detector information tab views.
    /// </summary>
    internal class MicrowaveDetectorInfoCtrl : DetectorInfoCtrl
    {
        /// <summary>
        /// The microwave signal level.
        /// </summary>
        private double m_signal;

        /// <summary>
        /// The signal caption label.
        /// </summary>
        private System.Windows.Forms.Label lblSignalLabel;

        /// <summary>
        /// The signal value label.
        /// </summary>
        private System.Windows.Forms.Label lblSignal;

        /// <summary>
        /// The unit id caption label.
        /// </summary>
        private System.Windows.Forms.Label lblUnitIdLabel;

        /// <summary>
        /// The unit id value label.
        /// </summary>
        private System.Windows.Forms.Label lblUnitId;

        /// <summary>
        /// The Unit ID of the device. 
        /// </summary>
        private string m_unitID = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="MicrowaveDetectorInfoCtrl"/> class.
        /// </summary>
        public MicrowaveDetectorInfoCtrl()
        {
            // The caption and value rows exist before any model is attached, so the labels show
            // placeholder text until the first timer update.
            this.AddControls();
        }

        /// <summary>
        /// Gets the Microwave detector.
        /// </summary>
        /// <value>
        /// The detector.
        /// </value>
        private MicrowaveDetector MwDetector => this.Detector as MicrowaveDetector;

        /// <summary>
        /// Adds the controls.
        /// </summary>
        private void AddControls()
        {
            // Labels are built in code and placed in pairs through AddRow, each caption beside its
            // value.
            lblSignalLabel = new System.Windows.Forms.Label();
            lblSignal = new System.Windows.Forms.Label();

            lblUnitIdLabel = new System.Windows.Forms.Label();
            lblUnitId = new System.Windows.Forms.Label();

            // 
            // lblSignalLabel
            // 
            lblSignalLabel.AutoSize = true;
            lblSignalLabel.Name = "lblSignalLabel";
            UiUtilities.SetLabelText(lblSignalLabel, DetectorControlPanel.Properties.Resources.Signal);

            // 
            // lblSignal
            // 
            lblSignal.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lblSignal.AutoSize = true;
            lblSignal.Name = "lblSignal";
            // The placeholder stays until the first OnUpdateViewOnTimer call writes the cached
            // value.
            lblSignal.Text = "?";
            this.AddRow(lblSignalLabel, lblSignal);

            // 
            // lblUnitIdLabel
            // 
            lblUnitIdLabel.AutoSize = true;
            lblUnitIdLabel.Name = "lblUnitIdLabel";
            lblUnitIdLabel.TabIndex = 17;
          
            UiUtilities.SetLabelText(lblUnitIdLabel, DetectorControlPanel.Properties.Resources.UnitID);

            // 
            // lblUnitId
            // 
            lblUnitId.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lblUnitId.AutoSize = true;
            lblUnitId.Name = "lblUnitId";
            lblUnitId.TabIndex = 18;
            lblUnitId.Text = "?";
            this.AddRow(lblUnitIdLabel, lblUnitId);
        }

        /// <summary>
        /// Called when initializing the Model.
        /// </summary>
        protected override void OnInitializeModel()
        {
            base.OnInitializeModel();

            // This assumes Detector is a MicrowaveDetector. Otherwise the cast yields null and the
            // subscriptions below throw.
            MicrowaveDetector detector = this.MwDetector;
            // Subscribing before reading the current values means a change that arrives between
            // the two steps is still caught by a handler. Every handler added here must be removed
            // in OnUninitializeModel.
            detector.State.HardwareStatus.ValueChanged += this.OnSignalStateChanged;
            detector.Parameters.UnitId.ValueChanged += UnitId_ValueChanged;
            detector.SignalLevel.Signal.ValueChanged += Signal_ValueChanged;
            // The fault state is shown at once, without waiting for the next HardwareStatus
            // change.
            this.UpdateSignalError(detector.State.HardwareStatus.Value);
            // Only the unit id is seeded here. m_signal keeps its last value, 0 at first, until
            // the first Signal event arrives.
            m_unitID = UnitId.GetDescription(detector.Parameters.UnitId.Value);
        }

        /// <summary>
        /// Called when uninitializing the Model.
        /// </summary>
        protected override void OnUninitializeModel()
        {
            MicrowaveDetector detector = this.MwDetector;
            // Detector may be null here, or not a MicrowaveDetector, so the event handlers are
            // removed only when the cast succeeds.
            if (detector != null)
            {
                detector.State.HardwareStatus.ValueChanged -= this.OnSignalStateChanged;
                detector.Parameters.UnitId.ValueChanged -= UnitId_ValueChanged;
                detector.SignalLevel.Signal.ValueChanged -= Signal_ValueChanged;
            }

            // Handlers are removed before the base teardown runs.
            base.OnUninitializeModel();
        }

        /// <summary>
        /// Called on each view update interval.
        /// This method will never be called before OnInitializeModel or after OnUninitializeModel calls.
        /// It is recommended that each control will override this method and update all dynamic properties controls.
        /// </summary>
        protected override void OnUpdateViewOnTimer()
        {
            base.OnUpdateViewOnTimer();

            // F0 rounds to a whole number: a level of 1234.6 shows as 1235, followed by the
            // milliVolt unit text.
            this.lblSignal.Text = $"{m_signal:F0} {Resources.SI_milliVolt}";
            this.lblUnitId.Text = m_unitID;
        }

        /// <summary>
        /// Handles the ValueChanged event of the UnitId property.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DetectorControlPanel.Model.PropertyChangedEventArgs{T}"/> instance containing the event data.</param>
        private void UnitId_ValueChanged(object sender, Model.PropertyChangedEventArgs<int> e)
        {
            // This only caches the text. The label is written on the next timer tick.
            m_unitID = UnitId.GetDescription(e.Value);
        }

        /// <summary>
        /// Called when signal state changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DetectorControlPanel.Model.PropertyChangedEventArgs{HardwareStatus}"/> instance containing the event data.</param>
        private void OnSignalStateChanged(object sender, Model.PropertyChangedEventArgs<HardwareStatus> e)
        {
            this.UpdateSignalError(e.Value);
        }

        /// <summary>
        /// Handles the ValueChanged event of the Signal property.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DetectorControlPanel.Model.PropertyChangedEventArgs{SignalDetails}"/> instance containing the event data.</param>
        private void Signal_ValueChanged(object sender, Model.PropertyChangedEventArgs<Model.SignalDetails> e)
        {
            // This only caches the level. The label is written on the next timer tick.
            m_signal = e.Value.Level;
        }

        /// <summary>
        /// Updates the signal error displayed next to the signal level.
        /// </summary>
        /// <param name="state">The state.</param>
        private void UpdateSignalError(HardwareStatus state)
        {
            // High signal, low signal and signal noise are displayed by other controls; only a hardware failure is shown here.
            HardwareStatus failureState = new HardwareStatus(false, state.HighSignal, state.LowSignal, state.HighSignalNoise, state.HardwareFailure);
            // The icon alignment is set on every call, before SetError, so the icon sits to the
            // right of the value label.
            this.errorProvider1.SetIconAlignment(this.lblSignal, ErrorIconAlignment.MiddleRight);

            // Failure is evaluated on the copy whose first flag is forced false, while the message
            // text still comes from the unmodified state.
            if (failureState.Failure)
            {
                this.errorProvider1.SetError(this.lblSignal, state.Description);
            }
            else
            {
                // Passing null clears the error icon and its tooltip.
                this.errorProvider1.SetError(this.lblSignal, null);
            }
        }
    }
}
