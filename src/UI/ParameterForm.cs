using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Microwave.Presets;
using DetectorControlPanel.Properties;
using DetectorControlPanel.Protocol;

namespace DetectorControlPanel.UI
{
	/// <summary>
	/// Dialog for one detector parameter chosen on a track bar, with the formatted value shown
	/// beside it. Only on OK does it send the parameter, together with what
	/// OnBeforeSendSetParametersRequest adds, to the detector. Derived dialogs that choose the
	/// value another way reuse the sending code through the protected constructor and Value.
	/// </summary>
	internal class ParameterForm : DetectorBaseForm
	{
		private readonly Detector m_detector;
		private readonly DetectorParameterId m_parameterId;
		private readonly SensitivityPresets m_presets;

		/// <summary>
		/// The listed values the track bar positions stand for, or null when its position is the
		/// value itself.
		/// </summary>
		private int[] m_values;
		private IValueFormatter m_formatter;

		private Label lblCaption;
		private TrackBar trackBar;
		private Label lblValue;
		private Button btnOk;
		private Button btnCancel;

		/// <summary>
		/// With presets, a zone length or a sensitivity also sends what the presets give for it.
		/// </summary>
		public ParameterForm(Detector detector, DetectorParameterId parameterId, SensitivityPresets presets)
			: this(detector, parameterId)
		{
			m_presets = presets;

			InitializeComponent();
			ApplyUiLanguage();
		}

		/// <summary>
		/// For derived dialogs, which lay out their own controls.
		/// </summary>
		protected ParameterForm(Detector detector, DetectorParameterId parameterId)
		{
			m_detector = detector;
			m_parameterId = parameterId;
		}

		/// <summary>
		/// Zero-based input the parameter belongs to; the microwave request ignores it.
		/// </summary>
		public int InputIndex { get; set; }

		/// <summary>
		/// The value that OK sends.
		/// </summary>
		protected virtual int Value
		{
			get { return m_values == null ? trackBar.Value : m_values[trackBar.Value]; }
		}

		/// <summary>
		/// Offers the listed values. A current value that is not listed selects the first one.
		/// </summary>
		public virtual void SetValues(int value, int[] values, IValueFormatter formatter)
		{
			m_values = values;
			m_formatter = formatter;
			trackBar.SetRange(0, values.Length - 1);
			trackBar.Value = Math.Max(0, Array.IndexOf(values, value));
			UpdateValueLabel();
		}

		/// <summary>
		/// Offers every value from minValue to maxValue; a current value outside them selects the
		/// nearest end.
		/// </summary>
		public void SetValues(int value, int minValue, int maxValue, IValueFormatter formatter)
		{
			m_values = null;
			m_formatter = formatter;
			trackBar.SetRange(minValue, maxValue);
			trackBar.Value = Math.Min(Math.Max(value, minValue), maxValue);
			UpdateValueLabel();
		}

		private void ApplyUiLanguage()
		{
			Text = Resources.SetDetectorParameterTitle;
			lblCaption.Text = ParameterDescription.GetDescription(m_parameterId);
			btnOk.Text = Resources.Ok;
			btnCancel.Text = Resources.Cancel;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);

			// Cancel or closing the window sends nothing.
			if (DialogResult.OK == DialogResult)
			{
				ParameterSet parameters = new ParameterSet();

				int value = Value;

				parameters.SetParameter(m_parameterId, value);

				OnBeforeSendSetParametersRequest(value, parameters);

				m_detector.SendSetParametersRequest(parameters, InputIndex);
			}
		}

		/// <summary>
		/// Adds what the chosen value implies to the set sent with it: with presets, a zone length
		/// brings its sensitivity and thresholds, and a sensitivity its thresholds.
		/// </summary>
		protected virtual void OnBeforeSendSetParametersRequest(int value, ParameterSet set)
		{
			if (m_presets == null)
			{
				return;
			}

			if (DetectorParameterId.ZoneLength == m_parameterId)
			{
				SetZoneSensitivity(set, m_presets, value);
			}
			else if (DetectorParameterId.Sensitivity == m_parameterId)
			{
				SetThresholds(set, m_presets, value);
			}
		}

		/// <summary>
		/// Adds the sensitivity of the zone length and that sensitivity's thresholds.
		/// </summary>
		protected static void SetZoneSensitivity(ParameterSet set, SensitivityPresets presets, int zoneLength)
		{
			int sensitivity = presets.ZoneSensitivities.GetZoneSensitivity(zoneLength);
			set.SetParameter(DetectorParameterId.Sensitivity, sensitivity);
			SetThresholds(set, presets, sensitivity);
		}

		/// <summary>
		/// Adds the PL, LL and HL thresholds of the sensitivity.
		/// </summary>
		protected static void SetThresholds(ParameterSet set, SensitivityPresets presets, int sensitivity)
		{
			Thresholds thresholds = presets.Thresholds.GetThresholds(sensitivity);
			set.SetParameter(DetectorParameterId.ThresholdPl, thresholds.PL);
			set.SetParameter(DetectorParameterId.ThresholdLl, thresholds.LL);
			set.SetParameter(DetectorParameterId.ThresholdHl, thresholds.HL);
		}

		private void UpdateValueLabel()
		{
			lblValue.Text = m_formatter.Format(Value);
		}

		private void trackBar_ValueChanged(object sender, EventArgs e)
		{
			UpdateValueLabel();
		}

		private void InitializeComponent()
		{
			this.lblCaption = new Label();
			this.trackBar = new TrackBar();
			this.lblValue = new Label();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			((ISupportInitialize)(this.trackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// lblCaption
			// 
			this.lblCaption.AutoSize = true;
			this.lblCaption.Location = new Point(12, 15);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new Size(55, 13);
			this.lblCaption.TabIndex = 0;
			this.lblCaption.Text = "Parameter";
			// 
			// trackBar
			// 
			this.trackBar.Location = new Point(12, 40);
			this.trackBar.Name = "trackBar";
			this.trackBar.Size = new Size(260, 45);
			this.trackBar.TabIndex = 1;
			this.trackBar.TickStyle = TickStyle.None;
			this.trackBar.ValueChanged += new EventHandler(this.trackBar_ValueChanged);
			// 
			// lblValue
			// 
			this.lblValue.Location = new Point(278, 44);
			this.lblValue.Name = "lblValue";
			this.lblValue.Size = new Size(94, 23);
			this.lblValue.TabIndex = 2;
			this.lblValue.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new Point(216, 96);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(297, 96);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// ParameterForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(384, 131);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.trackBar);
			this.Controls.Add(this.lblValue);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Name = "ParameterForm";
			this.Text = "Set detector parameter";
			((ISupportInitialize)(this.trackBar)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
