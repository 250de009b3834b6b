/*
 * Shows and edits the settings of one triboelectric input as a grid of buttons, each labelled with
 * a localized caption and the current value on a second line. When the model is attached,
 * OnInitializeModel subscribes to ValueChanged on the input's location and on each parameter, then
 * refreshes every button from the stored values. OnUninitializeModel removes the same handlers.
 * Clicking a button opens a modal dialog that receives the Detector, a DetectorParameterId and the
 * input index. No code here writes a parameter value, so button texts change only through the
 * ValueChanged handlers. The setup method decides which buttons are enabled and whether the F2
 * (destruction) column is shown.
 */
using System;
using System.Windows.Forms;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Triboelectric;
using DetectorControlPanel.Properties;

namespace DetectorControlPanel.UI.Triboelectric
{
    /// <summary>
    /// Detector, Input and InputIndex are inherited from TriboelectricInputBaseCtrl, because they
    /// are not declared in this class.
    /// </summary>
    internal class InputSettingsCtrl : TriboelectricInputBaseCtrl
    {
        #region Fields
        /// <summary>
        /// Cached gain, seeded in OnInitializeModel and refreshed in OnGainChanged. btnGain_Click
        /// preselects this cached value instead of reading the model again.
        /// </summary>
        private int m_gain;
        /// <summary>
        /// Bold font currently shared by the two group headings. The control keeps it so the next
        /// UpdateFont call can dispose it.
        /// </summary>
        private System.Drawing.Font m_boldFont;
        /// <summary>
        /// Designer container, disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Button btnDetectorLocation;
        private Button btnSetupMethod;
        private Button btnFenceType;
        private Button btnThresholdF1;
        private Button btnGain;
        private Button btnThresholdF2;
        private Button btnFenceHardnessF1;
        private Button btnFenceHardnessF2;
        private Button btnOvercomeTimeF1;
        private Button btnOvercomeTimeF2;
        private Button btnAlarmRule;
        private Button btnActionTimeF1;
        private Button btnActionTimeF2;
        private LinkLabel lnkCopySettings;
        private GroupBox gbxOvercome;
        private GroupBox gbxDestruction;
        private Button btnTemperatureCorrection;
        private Label lblOvercomeLbl;
        private Label lblDestructionLbl;
        #endregion
        public InputSettingsCtrl()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// The bold headings are derived from the control's Font, so they must be rebuilt whenever
        /// that font changes.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            this.UpdateFont();
        }

        /// <summary>
        /// Localized texts and the bold font are applied only at run time. In the designer, the
        /// texts set in InitializeComponent stay.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (! DesignMode)
            {
                this.ApplyUiLanguage();   
                this.UpdateFont();
            }
        }

        /// <summary>
        /// Builds a bold variant of the current Font for both headings. The new font is assigned
        /// before the old one is disposed, so neither label ever holds a disposed font.
        /// </summary>
        private void UpdateFont()
        {
            var boldFont = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);
            this.lblOvercomeLbl.Font     = boldFont;
            this.lblDestructionLbl.Font  = boldFont;
            // The labels no longer use the previous bold font, so its handle is released.
            m_boldFont?.Dispose();
            m_boldFont = boldFont;
        }

        /// <summary>
        /// Only the link and the two headings get their text here. Button texts come from the
        /// Update* methods once a model is attached.
        /// </summary>
        private void ApplyUiLanguage()
        {
            this.lnkCopySettings.Text   = Resources.CopyTheseSettingsEllipsis;
            this.lblOvercomeLbl.Text    = Resources.Overcome;
            this.lblDestructionLbl.Text = Resources.Destruction;
        }

        
        /// <summary>
        /// The location comes from Detector.InputLocations at InputIndex + 1, while every other
        /// value comes from Input. For example, InputIndex 0 reads location entry 1. Each handler
        /// attached below has a matching initial refresh further down, so the buttons show current
        /// values even before any change event arrives.
        /// </summary>
        protected override void OnInitializeModel()
        {
            base.OnInitializeModel();



            Detector.InputLocations[InputIndex + 1].ValueChanged +=   OnLocationChanged; 
            Input.Parameters.SetupMethod.ValueChanged  +=   OnSetupMethodChanged; 
            Input.Parameters.FenceTypeId.ValueChanged  +=   OnFenceTypeChanged; 
            Input.Parameters.Gain.ValueChanged         +=   OnGainChanged; 
            Input.Parameters.AlarmRule.ValueChanged    +=   OnAlarmRuleChanged; 
            Input.Parameters.F1.FenceHardness.ValueChanged   +=   OnF1FenceHardnessChanged; 
            Input.Parameters.F2.FenceHardness.ValueChanged   +=   OnF2FenceHardnessChanged; 
            Input.Parameters.F1.Threshold.ValueChanged     +=   OnF1ThresholdChanged; 
            Input.Parameters.F2.Threshold.ValueChanged     +=   OnF2ThresholdChanged; 
            Input.Parameters.F1.OvercomeTime.ValueChanged     +=   OnF1OvercomeTimeChanged; 
            Input.Parameters.F2.OvercomeTime.ValueChanged     +=   OnF2OvercomeTimeChanged; 
            Input.Parameters.F1.ActionCount.ValueChanged     +=   OnF1ActionCountChanged; 
            Input.Parameters.F2.ActionCount.ValueChanged     +=   OnF2ActionCountChanged; 
            Input.Parameters.TemperatureCorrection.ValueChanged +=   OnTemperatureCorrectionChanged;

            // Seeds the gain cache so the gain dialog has a value before any OnGainChanged call.
            m_gain = Input.Parameters.Gain.Value;
            this.UpdateLocationButton(Detector.InputLocations[InputIndex + 1].Value);
            // Besides the text, this call sets the enabled and visible states, so the layout
            // matches the stored setup method from the start.
            this.UpdateSetupMethodButton(Input.Parameters.SetupMethod.Value);
            this.UpdateFenceTypeButton(Input.Parameters.FenceTypeId.Value);
            this.UpdateGainButton(Input.Parameters.Gain.Value);
            this.UpdateAlarmRuleButton(Input.Parameters.AlarmRule.Value);
            this.UpdateTemperatureCorrectionButton(Input.Parameters.TemperatureCorrection.Value);
            this.UpdateFenceHardnessButtonF1(Input.Parameters.F1.FenceHardness.Value);
            this.UpdateFenceHardnessButtonF2(Input.Parameters.F2.FenceHardness.Value);
            this.UpdateF1ThresholdButton(Input.Parameters.F1.Threshold.Value);
            this.UpdateF2ThresholdButton(Input.Parameters.F2.Threshold.Value);
            this.UpdateF1OvercomeTimeButton(Input.Parameters.F1.OvercomeTime.Value);
            this.UpdateF2OvercomeTimeButton(Input.Parameters.F2.OvercomeTime.Value);
            this.UpdateActionCountF1Button(Input.Parameters.F1.ActionCount.Value);
            this.UpdateActionCountF2Button(Input.Parameters.F2.ActionCount.Value);
        }

        /// <summary>
        /// Returns early when no Detector is attached, which also skips base.OnUninitializeModel.
        /// The location handler is removed whenever Detector exists, but the parameter handlers are
        /// removed only when Input is also present.
        /// </summary>
        protected override void OnUninitializeModel()
        {
            if (Detector == null)
            {
                return;
            }

            Detector.InputLocations[InputIndex + 1].ValueChanged  -= OnLocationChanged;

            if (Input != null)
            {
                Input.Parameters.SetupMethod.ValueChanged  -=   OnSetupMethodChanged; 
                Input.Parameters.FenceTypeId.ValueChanged  -=   OnFenceTypeChanged; 
                Input.Parameters.Gain.ValueChanged         -=   OnGainChanged; 
                Input.Parameters.AlarmRule.ValueChanged    -=   OnAlarmRuleChanged; 
                Input.Parameters.F1.FenceHardness.ValueChanged   -=   OnF1FenceHardnessChanged; 
                Input.Parameters.F2.FenceHardness.ValueChanged   -=   OnF2FenceHardnessChanged; 
                Input.Parameters.F1.Threshold.ValueChanged     -=   OnF1ThresholdChanged; 
                Input.Parameters.F2.Threshold.ValueChanged     -=   OnF2ThresholdChanged; 
                Input.Parameters.F1.OvercomeTime.ValueChanged  -=   OnF1OvercomeTimeChanged; 
                Input.Parameters.F2.OvercomeTime.ValueChanged  -=   OnF2OvercomeTimeChanged; 
                Input.Parameters.F1.ActionCount.ValueChanged   -=   OnF1ActionCountChanged; 
                Input.Parameters.F2.ActionCount.ValueChanged   -=   OnF2ActionCountChanged; 
                Input.Parameters.TemperatureCorrection.ValueChanged -=   OnTemperatureCorrectionChanged;
            }

            // The base is called after the handlers are detached, while Detector and Input are
            // still reachable for the -= lines.
            base.OnUninitializeModel();
        }


        private void btnDetectorLocation_Click(object sender, EventArgs e)
        {
            // Uses the same InputIndex + 1 offset as the InputLocations lookups.
            using (var form = new DetectorLocationForm(Detector, (InputIndex + 1)))
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Each On*Changed handler forwards e.Value to the matching Update* method, the same method
        /// used for the initial refresh.
        /// </summary>
        private void OnLocationChanged(object sender, PropertyChangedEventArgs<string> e)
        {
            this.UpdateLocationButton(e.Value);
        }

        private void UpdateLocationButton(string text)
        {
            // Caption on the first line and the location text on the second, the same two-line
            // layout every button uses.
            btnDetectorLocation.Text = $"{Resources.ZoneLocation}{Environment.NewLine}{text}";
        }

        private void OnSetupMethodChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            this.UpdateSetupMethodButton(e.Value);
        }
        private void OnFenceTypeChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            this.UpdateFenceTypeButton(e.Value);
        }

        private void OnGainChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            // Keeps the gain cache in step with the model before the button is redrawn.
            m_gain = e.Value;
            this.UpdateGainButton(e.Value);
        }

        private void OnAlarmRuleChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            this.UpdateAlarmRuleButton(e.Value);
        }

        private void OnF1FenceHardnessChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            this.UpdateFenceHardnessButtonF1(e.Value);
        }
        private void OnF2FenceHardnessChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            this.UpdateFenceHardnessButtonF2(e.Value);
        }

        private void OnF1ThresholdChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            this.UpdateF1ThresholdButton(e.Value);
        }

        private void OnF2ThresholdChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            this.UpdateF2ThresholdButton(e.Value);
        }

        private void OnF1OvercomeTimeChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            this.UpdateF1OvercomeTimeButton(e.Value);
        }
        private void OnF2OvercomeTimeChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            this.UpdateF2OvercomeTimeButton(e.Value);
        }

        private void OnF1ActionCountChanged(object sender, PropertyChangedEventArgs<ActionSeries> e)
        {
            this.UpdateActionCountF1Button(e.Value);
        }
        private void OnF2ActionCountChanged(object sender, PropertyChangedEventArgs<ActionSeries> e)
        {
            this.UpdateActionCountF2Button(e.Value);
        }

        private void OnTemperatureCorrectionChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            this.UpdateTemperatureCorrectionButton(e.Value);
        }

        private void UpdateGainButton(int gain)
        {
            // A new formatter is created on each call to turn the raw gain number into display
            // text.
            var formatter = new GainFormatter();
            btnGain.Text = $"{Resources.Gain}{Environment.NewLine}{formatter.Format(gain)}";
        }

        private void UpdateAlarmRuleButton(int alarmRuleValue)
        {
            var formatter = new AlarmRuleFormatter();
            btnAlarmRule.Text = $"{Resources.AlarmRule}{Environment.NewLine}{formatter.Format(alarmRuleValue)}";
        }

        /// <summary>
        /// Worked cases: Auto enables the fence type button and disables gain, both hardness
        /// buttons, both overcome-time buttons and both action-time buttons. Manual reverses that
        /// and hides the F2 column. Special is like Manual but also shows the destruction group,
        /// the alarm rule button and the F2 buttons. The threshold and temperature correction
        /// buttons are never enabled or disabled here.
        /// </summary>
        private void UpdateSetupMethodButton(int setupMethod)
        {
            btnSetupMethod.Text = $"{Resources.SetupMethod}{Environment.NewLine}{SetupMethod.ToString(setupMethod)}";

            btnFenceType.Enabled = setupMethod == SetupMethod.Auto;
            var manualOrSpecial = setupMethod != SetupMethod.Auto;
            btnGain.Enabled = manualOrSpecial;
            btnFenceHardnessF1.Enabled = manualOrSpecial;
            btnFenceHardnessF2.Enabled = manualOrSpecial;
            btnOvercomeTimeF1.Enabled = manualOrSpecial;
            btnOvercomeTimeF2.Enabled = manualOrSpecial;
            btnActionTimeF1.Enabled = manualOrSpecial;
            btnActionTimeF2.Enabled = manualOrSpecial;

            // The F2 buttons sit inside gbxDestruction, so hiding the group hides them as well.
            // Their own Visible flags are still set so they match the group.
            bool destructionPanelVisible = setupMethod == SetupMethod.Special;
            gbxDestruction.Visible = destructionPanelVisible;
            btnAlarmRule.Visible = destructionPanelVisible;
            btnFenceHardnessF2.Visible = destructionPanelVisible;
            btnThresholdF2.Visible = destructionPanelVisible;
            btnOvercomeTimeF2.Visible = destructionPanelVisible;
            btnActionTimeF2.Visible = destructionPanelVisible;
        }

        private void UpdateFenceTypeButton(int fenceTypeId)
        {
            // The fence type name is looked up in the Detector's presets by id.
            btnFenceType.Text = $"{Resources.FenceType}{Environment.NewLine}{UiUtilities.GetFenceTypeName(fenceTypeId, Detector.FenceTypePresets)}";
        }

        private void UpdateFenceHardnessButtonF1(int fenceHardness)
        {
            var formatter       = new FenceHardnessFormatter();
            btnFenceHardnessF1.Text = $"{Resources.FenceHardness}{Environment.NewLine}{formatter.Format(fenceHardness)}";
        }
        private void UpdateFenceHardnessButtonF2(int fenceHardness)
        {
            var formatter       = new FenceHardnessFormatter();
            btnFenceHardnessF2.Text = $"{Resources.FenceHardness}{Environment.NewLine}{formatter.Format(fenceHardness)}";
        }


        private void UpdateF1ThresholdButton(int threshold)
        {
            // The threshold is shown as the raw number, with no formatter.
            btnThresholdF1.Text        = $"{Resources.Threshold}{Environment.NewLine}{threshold}";
        }
        private void UpdateF2ThresholdButton(int threshold)
        {
            btnThresholdF2.Text        = $"{Resources.Threshold}{Environment.NewLine}{threshold}";
        }

        private void UpdateF1OvercomeTimeButton(int overcomeTime)
        {
            btnOvercomeTimeF1.Text       = $"{Resources.OvercomingTime}{Environment.NewLine}{UiUtilities.TimeInSecondsToString(overcomeTime)}";
        }

        private void UpdateF2OvercomeTimeButton(int overcomeTime)
        {
            // The F2 band reuses the overcome-time parameter kind but is captioned as destruction
            // time.
            btnOvercomeTimeF2.Text       = $"{Resources.DestructionTime}{Environment.NewLine}{UiUtilities.TimeInSecondsToString(overcomeTime)}";
        }

        private void UpdateActionCountF1Button(ActionSeries actionCount)
        {
            // The ActionSeries is rendered through its string conversion in the interpolation.
            btnActionTimeF1.Text         = $"{Resources.ActionTime}{Environment.NewLine}{actionCount}";
        }
        private void UpdateActionCountF2Button(ActionSeries actionCount)
        {
            btnActionTimeF2.Text         = $"{Resources.ActionTime}{Environment.NewLine}{actionCount}";
        }

        private void UpdateTemperatureCorrectionButton(int temperatureCorrection)
        {
            var formatter       = new TemperatureCorrectionFormatter();
            btnTemperatureCorrection.Text = $"{Resources.TemperatureCorrection}{Environment.NewLine}{formatter.Format(temperatureCorrection)}";
        }

        private void btnSetupMethod_Click(object sender, EventArgs e)
        {
            using (var form = new SetupMethodForm(Detector))
            {
                // The dialog offers all three setup methods and preselects the value stored in
                // Detector.Inputs[InputIndex].
                int[] methods = new int[] { SetupMethod.Auto, SetupMethod.Manual, SetupMethod.Special };

                form.InputIndex        = InputIndex;
                form.Init(Detector, Detector.FenceTypePresets);
                form.SetValues(Detector.Inputs[InputIndex].Parameters.SetupMethod.Value, methods, new SetupMethodFormatter());
                form.ShowDialog(this);
            }
        }

        private void btnGain_Click(object sender, EventArgs e)
        {
            using (var form = new ParameterListForm(Detector, DetectorParameterId.Gain))
            {
                // The gain choices are 0 through 3. For example, values becomes {0, 1, 2, 3}, and
                // m_gain is preselected.
                var values = new int[4];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = i;
                }

                form.InputIndex = InputIndex;
                form.SetValues(m_gain, values, new GainFormatter());
                form.ShowDialog(this);
            }
        }

        private void btnAlarmRule_Click(object sender, EventArgs e)
        {
            using (var form = new ParameterListForm(Detector, DetectorParameterId.AlarmRule))
            {
                var values = new int[2] { 0, 1 };
                form.InputIndex        = InputIndex;
                // Any nonzero stored alarm rule is preselected as 1. For example, a stored 2 shows
                // as entry 1 of {0, 1}.
                form.SetValues(Detector.Inputs[InputIndex].Parameters.AlarmRule.Value == 0 ? 0 : 1, values, new AlarmRuleFormatter());
                form.ShowDialog(this);
            }
        }

        private void btnFenceHardnessF1_Click(object sender, EventArgs e)
        {
            // Both bands share ShowFenceHardnessDialog and differ only in the value passed and the
            // parameter id.
            ShowFenceHardnessDialog(Detector.Inputs[InputIndex].Parameters.F1.FenceHardness.Value,DetectorParameterId.FenceHardnessF1);
        }

        private void btnFenceHardnessF2_Click(object sender, EventArgs e)
        {
            ShowFenceHardnessDialog(Detector.Inputs[InputIndex].Parameters.F2.FenceHardness.Value, DetectorParameterId.FenceHardnessF2);
        }

        private void ShowFenceHardnessDialog(int value, DetectorParameterId parameterId)
        {
            using (var form = new ParameterListForm(Detector, parameterId))
            {
                // Offers hardness values 1 to 10, so there is no zero entry. For example, values[0]
                // = 1 and values[9] = 10.
                var values = new int[10];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = i + 1;
                }

                form.InputIndex = InputIndex;
                // The current value is passed as read from the model, together with the 1 to 10
                // list.
                form.SetValues(value,values, new FenceHardnessFormatter()); 
                form.ShowDialog(this);
            }
        }

        private void btnThresholdF1_Click(object sender, EventArgs e)
        {
            ShowThresholdDialog(DetectorParameterId.FenceThresholdF1,Input.Parameters.F1.Threshold.Value);
        }

        private void btnThresholdF2_Click(object sender, EventArgs e)
        {
            ShowThresholdDialog(DetectorParameterId.FenceThresholdF2, Input.Parameters.F2.Threshold.Value);
        }

        private void ShowThresholdDialog(DetectorParameterId parameterId, int currentValue)
        {
            // The third constructor argument is null. The allowed range comes from the
            // FrequencyBandParameters threshold constants, which apply to both bands.
            using (var form = new ParameterForm(Detector,parameterId, null))
            {  
                form.InputIndex        = InputIndex;
                form.SetValues(currentValue,FrequencyBandParameters.MinimalThreshold, FrequencyBandParameters.MaximalThreshold, new SimpleFormatter());
                form.ShowDialog(this);
            }
        }

        private void btnFenceType_Click(object sender, EventArgs e)
        {
            using (var form = new FenceTypeForm())
            {  
                // Unlike the parameter dialogs, this form receives the Input itself along with the
                // fence type presets.
                form.Init(Detector, Input, Detector.FenceTypePresets);
                form.ShowDialog(this);
            }
        }

        private void btnOvercomeTimeF1_Click(object sender, EventArgs e)
        {
            this.ShowOvercomeTimeDialog(DetectorParameterId.OvercomingTimeF1, Input.Parameters.F1.OvercomeTime.Value);
        }

        private void btnOvercomeTimeF2_Click(object sender, EventArgs e)
        {
            this.ShowOvercomeTimeDialog(DetectorParameterId.OvercomingTimeF2, Input.Parameters.F2.OvercomeTime.Value);
        }

        /// <summary>
        /// Overcome time and destruction time share one range, 1 to 250. That is the same number
        /// the buttons render through TimeInSecondsToString.
        /// </summary>
        private void ShowOvercomeTimeDialog(DetectorParameterId parameterId, int currentValue)
        {
            using (var dlg = new ParameterForm(Detector, parameterId, null))
            {
                dlg.InputIndex = InputIndex;
                dlg.SetValues(currentValue,1, 250, new SimpleFormatter());
                dlg.ShowDialog(this); 
            }
        }

        private void btnActionTimeF1_Click(object sender, EventArgs e)
        {
            ShowActionTimeForm(DetectorParameterId.ActionCountF1, Input.Parameters.F1.ActionCount.Value);
        }

        private void btnActionTimeF2_Click(object sender, EventArgs e)
        {
            ShowActionTimeForm(DetectorParameterId.ActionCountF2, Input.Parameters.F2.ActionCount.Value);
        }

        /// <summary>
        /// This is a two-entry list like the alarm rule dialog, and a nonzero stored value is
        /// preselected as 1.
        /// </summary>
        private void btnTemperatureCorrection_Click(object sender, EventArgs e)
        {
            using (var form = new ParameterListForm(Detector, DetectorParameterId.TemperatureCorrection))
            {
                var values = new int[2] { 0, 1 };
                // Unlike every other dialog here, this one is addressed by Input.SensorIndex
                // rather than InputIndex.
                form.InputIndex       = Input.SensorIndex;
                form.SetValues(Input.Parameters.TemperatureCorrection.Value == 0 ? 0 : 1, values, new TemperatureCorrectionFormatter());
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// The whole ActionSeries is handed to the form through SetValue, not as a list or a range.
        /// </summary>
        private void ShowActionTimeForm(DetectorParameterId parameterId, ActionSeries series)
        {
            using (var form = new ActionTimeForm(Detector, parameterId))
            {
                form.InputIndex = InputIndex;
                form.SetValue(series); 
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// The copy dialog is given this input's index as the source, plus the Detector.
        /// </summary>
        private void lnkCopySettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (var form = new CopyInputSettingsForm())
            {
                form.Init(InputIndex, Detector);
                form.ShowDialog(this);
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// The designer container is disposed only on an explicit Dispose. base.Dispose handles the
        /// rest of the control's teardown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        /// <summary>
        /// Places the F1 buttons in gbxOvercome and the F2 buttons in gbxDestruction at the same
        /// relative positions, so the two bands line up as matching columns. The button texts set
        /// here are replaced by the Update* methods once a model is attached.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnDetectorLocation    = new System.Windows.Forms.Button();
            this.btnSetupMethod         = new System.Windows.Forms.Button();
            this.btnFenceType           = new System.Windows.Forms.Button();
            this.btnThresholdF1         = new System.Windows.Forms.Button();
            this.btnGain                = new System.Windows.Forms.Button();
            this.btnThresholdF2         = new System.Windows.Forms.Button();
            this.btnFenceHardnessF1      = new System.Windows.Forms.Button();
            this.btnFenceHardnessF2      = new System.Windows.Forms.Button();
            this.btnOvercomeTimeF1       = new System.Windows.Forms.Button();
            this.btnOvercomeTimeF2       = new System.Windows.Forms.Button();
            this.btnAlarmRule           = new System.Windows.Forms.Button();
            this.btnActionTimeF1         = new System.Windows.Forms.Button();
            this.btnActionTimeF2         = new System.Windows.Forms.Button();
            this.lnkCopySettings        = new System.Windows.Forms.LinkLabel();
            this.gbxOvercome            = new System.Windows.Forms.GroupBox();
            this.lblOvercomeLbl         = new System.Windows.Forms.Label();
            this.gbxDestruction         = new System.Windows.Forms.GroupBox();
            this.lblDestructionLbl      = new System.Windows.Forms.Label();
            this.btnTemperatureCorrection = new System.Windows.Forms.Button();
            this.gbxOvercome.SuspendLayout();
            this.gbxDestruction.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDetectorLocation
            // 
            this.btnDetectorLocation.Location = new System.Drawing.Point(3, 3);
            this.btnDetectorLocation.Name     = "btnDetectorLocation";
            this.btnDetectorLocation.Size     = new System.Drawing.Size(214, 46);
            this.btnDetectorLocation.TabIndex = 0;
            this.btnDetectorLocation.Text     = "Detector location";
            this.btnDetectorLocation.Click   += new System.EventHandler(this.btnDetectorLocation_Click);
            // 
            // btnSetupMethod
            // 
            this.btnSetupMethod.Location = new System.Drawing.Point(3, 188);
            this.btnSetupMethod.Name     = "btnSetupMethod";
            this.btnSetupMethod.Size     = new System.Drawing.Size(104, 64);
            this.btnSetupMethod.TabIndex = 2;
            this.btnSetupMethod.Text     = "Setup method";
            this.btnSetupMethod.UseVisualStyleBackColor = true;
            this.btnSetupMethod.Click   += new System.EventHandler(this.btnSetupMethod_Click);
            // 
            // btnFenceType
            // 
            this.btnFenceType.Location = new System.Drawing.Point(113, 188);
            this.btnFenceType.Name     = "btnFenceType";
            this.btnFenceType.Size     = new System.Drawing.Size(104, 64);
            this.btnFenceType.TabIndex = 3;
            this.btnFenceType.Text     = "Fence type";
            this.btnFenceType.UseVisualStyleBackColor = true;
            this.btnFenceType.Click   += new System.EventHandler(this.btnFenceType_Click);
            // 
            // btnThresholdF1
            // 
            this.btnThresholdF1.Location = new System.Drawing.Point(6, 105);
            this.btnThresholdF1.Name     = "btnThresholdF1";
            this.btnThresholdF1.Size     = new System.Drawing.Size(104, 64);
            this.btnThresholdF1.TabIndex = 2;
            this.btnThresholdF1.Text     = "Threshold";
            this.btnThresholdF1.Click   += new System.EventHandler(this.btnThresholdF1_Click);
            // 
            // btnGain
            // 
            this.btnGain.Location = new System.Drawing.Point(345, 188);
            this.btnGain.Name     = "btnGain";
            this.btnGain.Size     = new System.Drawing.Size(104, 64);
            this.btnGain.TabIndex = 6;
            this.btnGain.Text     = "Gain";
            this.btnGain.Click   += new System.EventHandler(this.btnGain_Click);
            // 
            // btnThresholdF2
            // 
            this.btnThresholdF2.Location = new System.Drawing.Point(6, 105);
            this.btnThresholdF2.Name     = "btnThresholdF2";
            this.btnThresholdF2.Size     = new System.Drawing.Size(104, 64);
            this.btnThresholdF2.TabIndex = 2;
            this.btnThresholdF2.Text     = "Threshold";
            this.btnThresholdF2.Click   += new System.EventHandler(this.btnThresholdF2_Click);
            // 
            // btnFenceHardnessF1
            // 
            this.btnFenceHardnessF1.Location = new System.Drawing.Point(6, 35);
            this.btnFenceHardnessF1.Name     = "btnFenceHardnessF1";
            this.btnFenceHardnessF1.Size     = new System.Drawing.Size(104, 64);
            this.btnFenceHardnessF1.TabIndex = 1;
            this.btnFenceHardnessF1.Text     = "Fence hardness";
            this.btnFenceHardnessF1.Click   += new System.EventHandler(this.btnFenceHardnessF1_Click);
            // 
            // btnFenceHardnessF2
            // 
            this.btnFenceHardnessF2.Location = new System.Drawing.Point(6, 35);
            this.btnFenceHardnessF2.Name     = "btnFenceHardnessF2";
            this.btnFenceHardnessF2.Size     = new System.Drawing.Size(104, 64);
            this.btnFenceHardnessF2.TabIndex = 1;
            this.btnFenceHardnessF2.Text     = "Fence hardness";
            this.btnFenceHardnessF2.Click   += new System.EventHandler(this.btnFenceHardnessF2_Click);
            // 
            // btnOvercomeTimeF1
            // 
            this.btnOvercomeTimeF1.Location = new System.Drawing.Point(6, 175);
            this.btnOvercomeTimeF1.Name     = "btnOvercomeTimeF1";
            this.btnOvercomeTimeF1.Size     = new System.Drawing.Size(104, 64);
            this.btnOvercomeTimeF1.TabIndex = 3;
            this.btnOvercomeTimeF1.Text     = "Overcoming time";
            this.btnOvercomeTimeF1.Click   += new System.EventHandler(this.btnOvercomeTimeF1_Click);
            // 
            // btnOvercomeTimeF2
            // 
            this.btnOvercomeTimeF2.Location = new System.Drawing.Point(6, 175);
            this.btnOvercomeTimeF2.Name     = "btnOvercomeTimeF2";
            this.btnOvercomeTimeF2.Size     = new System.Drawing.Size(104, 64);
            this.btnOvercomeTimeF2.TabIndex = 3;
            this.btnOvercomeTimeF2.Text     = "Destruction time";
            this.btnOvercomeTimeF2.Click   += new System.EventHandler(this.btnOvercomeTimeF2_Click);
            // 
            // btnAlarmRule
            // 
            this.btnAlarmRule.Location = new System.Drawing.Point(345, 118);
            this.btnAlarmRule.Name     = "btnAlarmRule";
            this.btnAlarmRule.Size     = new System.Drawing.Size(104, 64);
            this.btnAlarmRule.TabIndex = 5;
            this.btnAlarmRule.Text     = "Alarm rule";
            this.btnAlarmRule.Click   += new System.EventHandler(this.btnAlarmRule_Click);
            // 
            // btnActionTimeF1
            // 
            this.btnActionTimeF1.Location = new System.Drawing.Point(6, 245);
            this.btnActionTimeF1.Name     = "btnActionTimeF1";
            this.btnActionTimeF1.Size     = new System.Drawing.Size(104, 64);
            this.btnActionTimeF1.TabIndex = 4;
            this.btnActionTimeF1.Text     = "Action time";
            this.btnActionTimeF1.Click   += new System.EventHandler(this.btnActionTimeF1_Click);
            // 
            // btnActionTimeF2
            // 
            this.btnActionTimeF2.Location = new System.Drawing.Point(6, 245);
            this.btnActionTimeF2.Name     = "btnActionTimeF2";
            this.btnActionTimeF2.Size     = new System.Drawing.Size(104, 64);
            this.btnActionTimeF2.TabIndex = 4;
            this.btnActionTimeF2.Text     = "Action time";
            this.btnActionTimeF2.Click   += new System.EventHandler(this.btnActionTimeF2_Click);
            // 
            // lnkCopySettings
            // 
            this.lnkCopySettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lnkCopySettings.Location  = new System.Drawing.Point(408, 3);
            this.lnkCopySettings.Name      = "lnkCopySettings";
            this.lnkCopySettings.Size      = new System.Drawing.Size(174, 13);
            this.lnkCopySettings.TabIndex  = 1;
            this.lnkCopySettings.TabStop   = true;
            this.lnkCopySettings.Text      = "Copy these settings...";
            this.lnkCopySettings.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lnkCopySettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkCopySettings_LinkClicked);
            // 
            // gbxOvercome
            // 
            this.gbxOvercome.Controls.Add(this.lblOvercomeLbl);
            this.gbxOvercome.Controls.Add(this.btnFenceHardnessF1);
            this.gbxOvercome.Controls.Add(this.btnThresholdF1);
            this.gbxOvercome.Controls.Add(this.btnActionTimeF1);
            this.gbxOvercome.Controls.Add(this.btnOvercomeTimeF1);
            this.gbxOvercome.Location = new System.Drawing.Point(223, 83);
            this.gbxOvercome.Name     = "gbxOvercome";
            this.gbxOvercome.Size     = new System.Drawing.Size(116, 320);
            this.gbxOvercome.TabIndex = 4;
            this.gbxOvercome.TabStop  = false;
            // 
            // lblOvercomeLbl
            // 
            this.lblOvercomeLbl.Location = new System.Drawing.Point(6, 16);
            this.lblOvercomeLbl.Name     = "lblOvercomeLbl";
            this.lblOvercomeLbl.Size     = new System.Drawing.Size(104, 13);
            this.lblOvercomeLbl.TabIndex = 5;
            this.lblOvercomeLbl.Text     = "Overcome";
            this.lblOvercomeLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // gbxDestruction
            // 
            this.gbxDestruction.Controls.Add(this.lblDestructionLbl);
            this.gbxDestruction.Controls.Add(this.btnFenceHardnessF2);
            this.gbxDestruction.Controls.Add(this.btnThresholdF2);
            this.gbxDestruction.Controls.Add(this.btnOvercomeTimeF2);
            this.gbxDestruction.Controls.Add(this.btnActionTimeF2);
            this.gbxDestruction.Location = new System.Drawing.Point(455, 83);
            this.gbxDestruction.Name     = "gbxDestruction";
            this.gbxDestruction.Size     = new System.Drawing.Size(116, 320);
            this.gbxDestruction.TabIndex = 8;
            this.gbxDestruction.TabStop  = false;
            // 
            // lblDestructionLbl
            // 
            this.lblDestructionLbl.Location = new System.Drawing.Point(6, 16);
            this.lblDestructionLbl.Name     = "lblDestructionLbl";
            this.lblDestructionLbl.Size     = new System.Drawing.Size(104, 13);
            this.lblDestructionLbl.TabIndex = 6;
            this.lblDestructionLbl.Text     = "Destruction";
            this.lblDestructionLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnTemperatureCorrection
            // 
            this.btnTemperatureCorrection.Location = new System.Drawing.Point(345, 328);
            this.btnTemperatureCorrection.Name     = "btnTemperatureCorrection";
            this.btnTemperatureCorrection.Size     = new System.Drawing.Size(104, 64);
            this.btnTemperatureCorrection.TabIndex = 7;
            this.btnTemperatureCorrection.Text     = "Temperature correction";
            this.btnTemperatureCorrection.UseVisualStyleBackColor = true;
            this.btnTemperatureCorrection.Click += new System.EventHandler(this.btnTemperatureCorrection_Click);
            // 
            // InputSettingsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnTemperatureCorrection);
            this.Controls.Add(this.gbxDestruction);
            this.Controls.Add(this.gbxOvercome);
            this.Controls.Add(this.lnkCopySettings);
            this.Controls.Add(this.btnAlarmRule);
            this.Controls.Add(this.btnGain);
            this.Controls.Add(this.btnFenceType);
            this.Controls.Add(this.btnSetupMethod);
            this.Controls.Add(this.btnDetectorLocation);
            this.Name = "InputSettingsCtrl";
            this.Size = new System.Drawing.Size(585, 429);
            this.gbxOvercome.ResumeLayout(false);
            this.gbxDestruction.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
