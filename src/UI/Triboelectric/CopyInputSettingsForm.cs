/*
 * Init builds one check box for each input except the source, tagging each with its zero-based
 * index. When the dialog closes with OK, GetSourceParameters reads the source input's current
 * values into one ParameterSet. That same set is then sent once for each checked box, using its
 * tag as the input index. Init must run before the dialog closes with OK, because OnFormClosing
 * reads m_detector. Nothing is sent on Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Triboelectric;
using DetectorControlPanel.Properties;
using DetectorControlPanel.Protocol;

namespace DetectorControlPanel.UI.Triboelectric
{
	/// <summary>
	/// Copies one input's settings to the other inputs checked in the dialog. Only on OK does it
	/// queue one request for each checked input.
	/// </summary>
	internal class CopyInputSettingsForm : DetectorBaseForm
	{
		/// <summary>
		/// Both are set by Init and read when the dialog closes.
		/// </summary>
		private TriboelectricDetector m_detector;
		private int m_inputIndex;

		private FlowLayoutPanel pnlInputs;
		private Button btnOk;
		private Button btnCancel;

		public CopyInputSettingsForm()
		{
			InitializeComponent();
			ApplyUiLanguage();
		}

		/// <summary>
		/// Adds a check box, named chkInput and the input's number, for every input other than
		/// the zero-based source inputIndex.
		/// </summary>
		public void Init(int inputIndex, TriboelectricDetector detector)
		{
			m_inputIndex = inputIndex;
			m_detector = detector;

			// With four inputs and source index 1, boxes are added for indexes 0, 2 and 3, named
			// chkInput1, chkInput3 and chkInput4.
			for (int i = 0; i < detector.Inputs.Count; i++)
			{
				if (i == inputIndex)
				{
					continue;
				}

				CheckBox checkBox = new CheckBox();
				checkBox.AutoSize = true;
				checkBox.Name = "chkInput" + (i + 1);
				// OnFormClosing casts this tag back to the input index that it sends to.
				checkBox.Tag = i;
				// InputLocations is indexed by the one-based input number, unlike Inputs.
				checkBox.Text = String.Format(Resources.InputSetupFmt, i + 1, detector.InputLocations[i + 1].Value);
				pnlInputs.Controls.Add(checkBox);
			}
		}

		private void ApplyUiLanguage()
		{
			Text = Resources.CopyInputSettingsTitle;
			btnOk.Text = Resources.Ok;
			btnCancel.Text = Resources.Cancel;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);

			if (DialogResult.OK == DialogResult)
			{
				// The set is built once and reused for every checked input.
				ParameterSet parameters = GetSourceParameters();
				// The cast to CheckBox holds because the panel gets only the check boxes added by
				// Init.
				foreach (CheckBox checkBox in pnlInputs.Controls)
				{
					if (checkBox.Checked)
					{
						// The source input is never among the boxes, so it is not sent its own
						// settings.
						m_detector.SendSetParametersRequest(parameters, (int)checkBox.Tag);
					}
				}
			}
		}

		/// <summary>
		/// The settings of the source input, both bands included.
		/// </summary>
		private ParameterSet GetSourceParameters()
		{
			// Values are read from the model when the dialog closes, not when it opened.
			InputParameters source = m_detector.Inputs[m_inputIndex].Parameters;

			ParameterSet parameters = new ParameterSet();
			parameters.SetParameter(DetectorParameterId.SetupMethod, source.SetupMethod.Value);
			parameters.SetParameter(DetectorParameterId.FenceType, source.FenceTypeId.Value);
			parameters.SetParameter(DetectorParameterId.Gain, source.Gain.Value);
			parameters.SetParameter(DetectorParameterId.AlarmRule, source.AlarmRule.Value);
			parameters.SetParameter(DetectorParameterId.TemperatureCorrection, source.TemperatureCorrection.Value);
			parameters.SetParameter(DetectorParameterId.FenceThresholdF1, source.F1.Threshold.Value);
			parameters.SetParameter(DetectorParameterId.FenceThresholdF2, source.F2.Threshold.Value);
			parameters.SetParameter(DetectorParameterId.FenceHardnessF1, source.F1.FenceHardness.Value);
			parameters.SetParameter(DetectorParameterId.FenceHardnessF2, source.F2.FenceHardness.Value);
			parameters.SetParameter(DetectorParameterId.OvercomingTimeF1, source.F1.OvercomeTime.Value);
			parameters.SetParameter(DetectorParameterId.OvercomingTimeF2, source.F2.OvercomeTime.Value);
			// The action series goes packed with AsInt, the same form ActionTimeForm sends.
			parameters.SetParameter(DetectorParameterId.ActionCountF1, source.F1.ActionCount.Value.AsInt);
			parameters.SetParameter(DetectorParameterId.ActionCountF2, source.F2.ActionCount.Value.AsInt);
			return parameters;
		}

		private void InitializeComponent()
		{
			this.pnlInputs = new FlowLayoutPanel();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// pnlInputs
			// 
			this.pnlInputs.FlowDirection = FlowDirection.TopDown;
			this.pnlInputs.Location = new Point(12, 12);
			this.pnlInputs.Name = "pnlInputs";
			this.pnlInputs.Size = new Size(260, 96);
			this.pnlInputs.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new Point(116, 120);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(197, 120);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// CopyInputSettingsForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(284, 155);
			this.Controls.Add(this.pnlInputs);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Name = "CopyInputSettingsForm";
			this.Text = "Copy input settings";
			this.ResumeLayout(false);
		}
	}
}
