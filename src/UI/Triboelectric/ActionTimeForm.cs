/*
 * Two number boxes take the place of the base track bar. SetValue loads a series into them, and
 * Value packs them back into the one integer that ParameterForm sends on OK. The duration is
 * converted between tenths and seconds in both directions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Triboelectric;
using DetectorControlPanel.Properties;

namespace DetectorControlPanel.UI.Triboelectric
{
	/// <summary>
	/// Edits an action series of one band (ActionCountF1 or ActionCountF2): the number of actions
	/// and the single action duration, held in tenths of a second and shown in seconds. OK sends
	/// the series packed as ActionSeries.AsInt, through ParameterForm's sending code.
	/// </summary>
	internal class ActionTimeForm : ParameterForm
	{
		private Label lblCount;
		private NumericUpDown nudCount;
		private Label lblDuration;
		private NumericUpDown nudDuration;
		private Label lblSeconds;
		private Button btnOk;
		private Button btnCancel;

		public ActionTimeForm(Detector detector, DetectorParameterId parameterId)
			: base(detector, parameterId)
		{
			InitializeComponent();
			ApplyUiLanguage(parameterId);
		}

		protected override int Value
		{
			// Seconds times ten, rounded to whole tenths: 2.5 s gives 25. The boxes allow at most
			// 255 actions and 25.5 s.
			get { return new ActionSeries((int)nudCount.Value, (int)Math.Round(nudDuration.Value * 10)).AsInt; }
		}

		public void SetValue(ActionSeries series)
		{
			nudCount.Value = series.Count;
			// 25 tenths / 10m gives 2.5 s. A count or duration beyond the box limits makes
			// NumericUpDown throw ArgumentOutOfRangeException.
			nudDuration.Value = series.Duration / 10m;
		}

		private void ApplyUiLanguage(DetectorParameterId parameterId)
		{
			// The title names the edited parameter, not the general dialog title.
			Text = ParameterDescription.GetDescription(parameterId);
			lblCount.Text = Resources.NumberOfActions;
			lblDuration.Text = Resources.SingleActionDuration;
			lblSeconds.Text = Resources.SI_second;
			btnOk.Text = Resources.Ok;
			btnCancel.Text = Resources.Cancel;
		}

		private void InitializeComponent()
		{
			this.lblCount = new Label();
			this.nudCount = new NumericUpDown();
			this.lblDuration = new Label();
			this.nudDuration = new NumericUpDown();
			this.lblSeconds = new Label();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			((ISupportInitialize)(this.nudCount)).BeginInit();
			((ISupportInitialize)(this.nudDuration)).BeginInit();
			this.SuspendLayout();
			// 
			// lblCount
			// 
			this.lblCount.AutoSize = true;
			this.lblCount.Location = new Point(12, 16);
			this.lblCount.Name = "lblCount";
			this.lblCount.Size = new Size(99, 13);
			this.lblCount.TabIndex = 0;
			this.lblCount.Text = "Number of actions:";
			// 
			// nudCount
			// 
			this.nudCount.Location = new Point(160, 12);
			this.nudCount.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
			this.nudCount.Name = "nudCount";
			this.nudCount.Size = new Size(70, 20);
			this.nudCount.TabIndex = 1;
			// 
			// lblDuration
			// 
			this.lblDuration.AutoSize = true;
			this.lblDuration.Location = new Point(12, 46);
			this.lblDuration.Name = "lblDuration";
			this.lblDuration.Size = new Size(118, 13);
			this.lblDuration.TabIndex = 2;
			this.lblDuration.Text = "Single action duration:";
			// 
			// nudDuration
			// 
			this.nudDuration.DecimalPlaces = 1;
			this.nudDuration.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.nudDuration.Location = new Point(160, 42);
			this.nudDuration.Maximum = new decimal(new int[] { 255, 0, 0, 65536 });
			this.nudDuration.Name = "nudDuration";
			this.nudDuration.Size = new Size(70, 20);
			this.nudDuration.TabIndex = 3;
			// 
			// lblSeconds
			// 
			this.lblSeconds.AutoSize = true;
			this.lblSeconds.Location = new Point(236, 46);
			this.lblSeconds.Name = "lblSeconds";
			this.lblSeconds.Size = new Size(12, 13);
			this.lblSeconds.TabIndex = 4;
			this.lblSeconds.Text = "s";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new Point(116, 80);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.TabIndex = 5;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(197, 80);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// ActionTimeForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(284, 115);
			this.Controls.Add(this.lblCount);
			this.Controls.Add(this.nudCount);
			this.Controls.Add(this.lblDuration);
			this.Controls.Add(this.nudDuration);
			this.Controls.Add(this.lblSeconds);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Name = "ActionTimeForm";
			this.Text = "Action time";
			((ISupportInitialize)(this.nudCount)).EndInit();
			((ISupportInitialize)(this.nudDuration)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
