/*
 * Shows a detector's setup method, zone length, sensitivity, three thresholds and two overcoming
 * speeds as button captions, and opens an edit dialog for each one. When a model is attached,
 * OnInitializeModel subscribes to each parameter's ValueChanged event, copies the current values
 * into cached fields, and then sets captions and enabled states. The click handlers pass the
 * Detector and a parameter id to a dialog and do not change the cached fields themselves. Those
 * fields, and the captions, change only through the ValueChanged handlers. OnUninitializeModel
 * removes the subscriptions, clears the cached values and presets, and disables every button.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Microwave;
using DetectorControlPanel.Model.Microwave.Presets;
using DetectorControlPanel.Properties;

namespace DetectorControlPanel.UI.Microwave
{
    internal partial class DetectorParametersCtrl : MicrowaveDetectorBaseCtrl
    {

        #region Fields

        /// <summary>
        /// Cached copies of the detector's parameter values. InitUI fills them, and the
        /// ValueChanged handlers keep them current. They supply caption text and the starting
        /// selection in each dialog.
        /// </summary>
        private int m_setupMethod;
        private int m_zoneLength;
        private int m_sensitivity;

        private int m_thresholdPL;
        private int m_thresholdLL;
        private int m_thresholdHL;

        private int m_minimalOvercomingSpeed;
        private int m_maximalOvercomingSpeed;

        /// <summary>
        /// Presets taken from the model info in InitUI and set to null in UninitUI. UpdateUI and
        /// several click handlers test this field to tell whether a model with presets is loaded.
        /// </summary>
        private SensitivityPresets m_detectorPresets;
        /// <summary>
        /// Built once in the constructor. Each formatter serves both the button caption and the
        /// matching dialog list, so the two show a speed value the same way.
        /// </summary>
        private readonly IValueFormatter m_minSpeedFormatter;
        private readonly IValueFormatter m_maxSpeedFormatter;

        #endregion Fields

        #region Ctor

        public DetectorParametersCtrl()
        {
            InitializeComponent();

            m_minSpeedFormatter = new OvercomingSpeedFormatter(OvercomingSpeedValues.Minimal, true);
            m_maxSpeedFormatter = new OvercomingSpeedFormatter(OvercomingSpeedValues.Maximal, false);
        }
        #endregion Ctor
        #region Implementation

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // In the designer the resource-based group titles are not applied, so the designer
            // text stays.
            if (DesignMode)
            {
                return;
            }

            ApplyUiLanguage();
        }
        private void ApplyUiLanguage()
        {
            groupBox1.Text = Resources.Sensitivity;
            groupBox2.Text = Resources.OvercomingSpeed;
        }


        /// <summary>
        /// Subscribes to every parameter before InitUI reads the values. A change raised after
        /// subscription is therefore handled rather than lost between the read and the hookup.
        /// Status then shows the model name.
        /// </summary>
        protected override void OnInitializeModel()
        {
            base.OnInitializeModel();

            Detector.Parameters.SetupMethod.ValueChanged += OnSetupMethodChanged;
            Detector.Parameters.ZoneLength.ValueChanged += OnZoneLengthChanged;
            Detector.Parameters.Sensitivity.ValueChanged += Sensitivity_ValueChanged;
            Detector.Parameters.ThresholdHL.ValueChanged += ThresholdHL_ValueChanged;
            Detector.Parameters.ThresholdLL.ValueChanged += ThresholdLL_ValueChanged;
            Detector.Parameters.ThresholdPL.ValueChanged += ThresholdPL_ValueChanged;
            Detector.Parameters.MinimalOvercomingSpeed.ValueChanged += MinimalOvercomingSpeed_ValueChanged;
            Detector.Parameters.MaximalOvercomingSpeed.ValueChanged += MaximalOvercomingSpeed_ValueChanged;

            InitUI();

            Status = Detector.ModelInfo.ModelName;
        }

        /// <summary>
        /// The handlers are removed only when a Detector is still present. The UI reset and Status
        /// clearing run either way. The base call comes last, after this control's own cleanup.
        /// </summary>
        protected override void OnUninitializeModel()
        {
            if (Detector != null)
            {
                Detector.Parameters.SetupMethod.ValueChanged -= OnSetupMethodChanged;
                Detector.Parameters.ZoneLength.ValueChanged -= OnZoneLengthChanged;
                Detector.Parameters.Sensitivity.ValueChanged -= Sensitivity_ValueChanged;
                Detector.Parameters.ThresholdHL.ValueChanged -= ThresholdHL_ValueChanged;
                Detector.Parameters.ThresholdLL.ValueChanged -= ThresholdLL_ValueChanged;
                Detector.Parameters.ThresholdPL.ValueChanged -= ThresholdPL_ValueChanged;
                Detector.Parameters.MinimalOvercomingSpeed.ValueChanged -= MinimalOvercomingSpeed_ValueChanged;
                Detector.Parameters.MaximalOvercomingSpeed.ValueChanged -= MaximalOvercomingSpeed_ValueChanged;

            }
            UninitUI();

            Status = string.Empty;

            base.OnUninitializeModel();
        }

        /// <summary>
        /// Enables the setup-method button first, but UpdateUI recomputes its state from the
        /// presets straight after. The button Update methods then write every caption from the
        /// freshly read values.
        /// </summary>
        private void InitUI()
        {
            btnSetupMethod.Enabled = true;

            m_setupMethod = Detector.Parameters.SetupMethod.Value;
            m_zoneLength = Detector.Parameters.ZoneLength.Value;
            m_sensitivity = Detector.Parameters.Sensitivity.Value;
            m_thresholdLL = Detector.Parameters.ThresholdLL.Value;
            m_thresholdPL = Detector.Parameters.ThresholdPL.Value;
            m_thresholdHL = Detector.Parameters.ThresholdHL.Value;
            m_minimalOvercomingSpeed = Detector.Parameters.MinimalOvercomingSpeed.Value;
            m_maximalOvercomingSpeed = Detector.Parameters.MaximalOvercomingSpeed.Value;

            // This is a direct cast, so a ModelInfo of another type throws here.
            // btnZoneLength_Click instead uses an 'as' check and returns on null.
            m_detectorPresets = ((MicrowaveDetectorModelInfo)Detector.ModelInfo).SensitivityPresets;

            UpdateUI();

            UpdateSetupMethodButton();
            UpdateZoneLengthButton();
            UpdateSensitivityButton();
            UpdateThresholdLLButton();
            UpdateThresholdPLButton();
            UpdateThresholdHLButton();
            UpdateMinimalOvercomingSpeedButton();
            UpdateMaximalOvercomingSpeedButton();
        }

        /// <summary>
        /// Clears the presets and zeroes six of the cached values; m_setupMethod and m_zoneLength
        /// keep their last values. All eight buttons are disabled, but the captions still show the
        /// last text.
        /// </summary>
        private void UninitUI()
        {
            m_detectorPresets = null;

            m_sensitivity = 0;
            m_thresholdLL = 0;
            m_thresholdPL = 0;
            m_thresholdHL = 0;
            m_minimalOvercomingSpeed = 0;
            m_maximalOvercomingSpeed = 0;

            btnSetupMethod.Enabled = false;
            btnZoneLength.Enabled = false;
            btnSensitivity.Enabled = false;
            btnThresholdHL.Enabled = false;
            btnThresholdLL.Enabled = false;
            btnThresholdPL.Enabled = false;
            btnMinimumSpeed.Enabled = false;
            btnMaximumSpeed.Enabled = false;
        }

        private void UpdateUI()
        {
            // Enabling follows the setup method: Auto allows zone length, Manual allows
            // sensitivity, Special1 allows all three thresholds, and Special2 allows only HL. Setup
            // method, zone length and sensitivity also need presets, because their dialogs use them.
            btnSetupMethod.Enabled = m_detectorPresets != null;
            btnZoneLength.Enabled = m_setupMethod == SetupMethod.Auto && m_detectorPresets != null;
            btnSensitivity.Enabled = m_setupMethod == SetupMethod.Manual && m_detectorPresets != null;
            btnThresholdHL.Enabled = m_setupMethod == SetupMethod.Special1 || m_setupMethod == SetupMethod.Special2;
            btnThresholdLL.Enabled = m_setupMethod == SetupMethod.Special1;
            btnThresholdPL.Enabled = m_setupMethod == SetupMethod.Special1;
            // The two speed buttons are enabled whenever UpdateUI runs, whatever the setup method
            // or presets.
            btnMinimumSpeed.Enabled = true;
            btnMaximumSpeed.Enabled = true;
        }

        private void UpdateSetupMethodButton()
        {
            // SetupMethod.ToString maps the numeric setup method to the text shown under the
            // label.
            btnSetupMethod.Text = Resources.SetupMethod + Environment.NewLine + SetupMethod.ToString(m_setupMethod);
        }

        private void UpdateZoneLengthButton()
        {
            // The zone length is held in tens of metres, so a stored 7 is shown as 70 followed by
            // the metre unit.
            btnZoneLength.Text = Resources.ZoneLength + Environment.NewLine + m_zoneLength * 10 + " " + Resources.SI_meter;
        }

        private void UpdateSensitivityButton()
        {
            btnSensitivity.Text = Resources.Sensitivity + Environment.NewLine + m_sensitivity + " %";
        }

        private void UpdateThresholdLLButton()
        {
            // LL and HL are shown with a leading minus sign, so a stored 20 reads "-20 %"; PL has
            // no sign.
            btnThresholdLL.Text = Resources.Threshold + " " + Resources.LL + Environment.NewLine + "-" + m_thresholdLL + " %";
        }

        private void UpdateThresholdPLButton()
        {
            btnThresholdPL.Text = Resources.Threshold + " " + Resources.PL + Environment.NewLine + m_thresholdPL + " %";

        }

        private void UpdateThresholdHLButton()
        {
            btnThresholdHL.Text = Resources.Threshold + " " + Resources.HL + Environment.NewLine + "-" + m_thresholdHL + " %";
        }

        private void UpdateMinimalOvercomingSpeedButton()
        {
            // Uses the same formatter instance that btnMinimumSpeed_Click passes to its dialog.
            btnMinimumSpeed.Text = Resources.MinimalF + Environment.NewLine + m_minSpeedFormatter.Format(m_minimalOvercomingSpeed);
        }

        private void UpdateMaximalOvercomingSpeedButton()
        {
            btnMaximumSpeed.Text = Resources.MaximalF + Environment.NewLine + m_maxSpeedFormatter.Format(m_maximalOvercomingSpeed);

        }

        /// <summary>
        /// Only this handler reruns UpdateUI, because button enabling depends on the setup method.
        /// The other handlers redraw just their own caption.
        /// </summary>
        private void OnSetupMethodChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            m_setupMethod = e.Value;

            UpdateUI();
            UpdateSetupMethodButton();
        }

        private void OnZoneLengthChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            m_zoneLength = e.Value;

            UpdateZoneLengthButton();
        }

        private void Sensitivity_ValueChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            m_sensitivity = e.Value;

            UpdateSensitivityButton();
        }

        private void ThresholdLL_ValueChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            m_thresholdLL = e.Value;

            UpdateThresholdLLButton();
        }

        private void ThresholdPL_ValueChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            m_thresholdPL = e.Value;

            UpdateThresholdPLButton();
        }

        private void ThresholdHL_ValueChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            m_thresholdHL = e.Value;

            UpdateThresholdHLButton();
        }

        private void MaximalOvercomingSpeed_ValueChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            m_maximalOvercomingSpeed = e.Value;

            UpdateMaximalOvercomingSpeedButton();
        }

        private void MinimalOvercomingSpeed_ValueChanged(object sender, PropertyChangedEventArgs<int> e)
        {
            m_minimalOvercomingSpeed = e.Value;

            UpdateMinimalOvercomingSpeedButton();
        }


        /// <summary>
        /// All three threshold buttons share ShowThresholdDialog and differ only in parameter id
        /// and current value.
        /// </summary>
        private void btnThresholdPL_Click(object sender, EventArgs e)
        {
            ShowThresholdDialog(DetectorParameterId.ThresholdPl, m_thresholdPL);
        }

        private void btnThresholdLL_Click(object sender, EventArgs e)
        {
            ShowThresholdDialog(DetectorParameterId.ThresholdLl, m_thresholdLL);
        }

        private void btnThresholdHL_Click(object sender, EventArgs e)
        {
            ShowThresholdDialog(DetectorParameterId.ThresholdHl, m_thresholdHL);
        }

        /// <summary>
        /// Offers the values 1 to 100, where values[0] is 1 and values[99] is 100, shown as
        /// percentages, with the current value as the starting selection. Unlike the sensitivity
        /// and zone-length handlers, this path does not check for presets; it passes
        /// m_detectorPresets through even if it is null.
        /// </summary>
        private void ShowThresholdDialog(DetectorParameterId parameterId, int currentValue)
        {
            using (var dialog = new ParameterForm(Detector, parameterId, m_detectorPresets))
            {
                var values = new int[100];
                for (int index = 0; index < values.Length; index++)
                {
                    values[index] = index + 1;
                }
                dialog.SetValues(currentValue, values, new PercentFormatter());
                dialog.ShowDialog(this);
            }
        }

        private void btnSensitivity_Click(object sender, EventArgs e)
        {
            // The value list comes from m_detectorPresets.Thresholds.Sensitivities, so nothing can
            // be offered without presets.
            if (m_detectorPresets == null)
            {
                return;
            }

            using (var dialog = new ParameterForm(Detector, DetectorParameterId.Sensitivity, m_detectorPresets))
            {
                dialog.SetValues(m_sensitivity, m_detectorPresets.Thresholds.Sensitivities, new PercentFormatter());
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// There is no presets check here. UpdateUI enables this button only while
        /// m_detectorPresets is non-null, and UninitUI disables it.
        /// </summary>
        private void btnSetupMethod_Click(object sender, EventArgs e)
        {
            using (var dialog = new SetupMethodForm(Detector, m_detectorPresets))
            {
                dialog.SetValue(m_setupMethod);
                dialog.ShowDialog(this);
            }
        }

        private void btnZoneLength_Click(object sender, EventArgs e)
        {
            if (m_detectorPresets == null)
            {
                return;
            }

            // The model's ZoneLength bounds the loop below, so a model info of another type ends
            // the click without a dialog.
            var info = Detector.ModelInfo as MicrowaveDetectorModelInfo;
            if (info == null)
            {
                return;
            }

            // Zone length choices are counts of ten metres, from 1 up to the model's ZoneLength.
            // The loop stops at the first step that would exceed it: ZoneLength 75 gives 1..7
            // (10..70 m), and ZoneLength below 10 leaves the list empty. 30 (300 m) is the upper
            // limit whatever the model reports.
            var values = new List<int>();
            for (int value = ZoneSensitivityPresets.MinimalZoneNumber; value <= ZoneSensitivityPresets.MaximalZoneNumber; value++)
            {
                if ((info.ZoneLength < value * 10))
                {
                    break;
                }

                values.Add(value);
            }

            using (var dialog = new ParameterForm(Detector, DetectorParameterId.ZoneLength, m_detectorPresets))
            {
                // The current value is passed as the starting selection even if it falls outside
                // the list built above.
                dialog.SetValues(m_zoneLength, values.ToArray(), new ZoneLengthFormatter());
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Offers the four indices 0 to 3. They are shown through m_minSpeedFormatter, so the list
        /// matches the button caption.
        /// </summary>
        private void btnMinimumSpeed_Click(object sender, EventArgs e)
        {
            using (var dialog = new ParameterForm(Detector, DetectorParameterId.MinimalOvercomingSpeed, m_detectorPresets))
            {
                var values = new int[4];
                for (int index = 0; index < values.Length; index++)
                {
                    values[index] = index;
                }

                dialog.SetValues(m_minimalOvercomingSpeed, values, m_minSpeedFormatter);
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Mirrors btnMinimumSpeed_Click for the maximal speed: the same indices 0 to 3, shown
        /// through m_maxSpeedFormatter.
        /// </summary>
        private void btnMaximumSpeed_Click(object sender, EventArgs e)
        {
            using (var dialog = new ParameterForm(Detector, DetectorParameterId.MaximalOvercomingSpeed, m_detectorPresets))
            {
                var values = new int[4];
                for (int index = 0; index < values.Length; index++)
                {
                    values[index] = index;
                }

                dialog.SetValues(m_maximalOvercomingSpeed, values, m_maxSpeedFormatter);
                dialog.ShowDialog(this);
            }
        }
        #endregion
    }
}
