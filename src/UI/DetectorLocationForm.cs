/*
 * A single text box edits one location name, limited to the length DeviceNameRequest allows for
 * this detector. On closing with OK, a SetDeviceNameRequest with the text and index is queued on
 * the detector's communication.
 */
using System.Drawing;
using System.Windows.Forms;
using DetectorControlPanel.Model;
using DetectorControlPanel.Properties;
using DetectorControlPanel.Protocol;

namespace DetectorControlPanel.UI
{
	/// <summary>
	/// Edits one location name: index 0 is the detector's own location, index n the zone of input
	/// n. Only on OK does it queue the new name.
	/// </summary>
	internal class DetectorLocationForm : DetectorBaseForm
	{
		private readonly Detector m_detector;
		private readonly int m_locationIndex;

		private Label lblCaption;
		private TextBox txtLocation;
		private Button btnOk;
		private Button btnCancel;

		public DetectorLocationForm(Detector detector, int locationIndex)
		{
			m_detector = detector;
			m_locationIndex = locationIndex;

			InitializeComponent();
			ApplyUiLanguage();

			// Limits what can be typed, so the request never gets more characters than the
			// detector accepts.
			txtLocation.MaxLength = DeviceNameRequest.GetMaxLocationLength(detector);
			txtLocation.Text = detector.InputLocations[locationIndex].Value;
		}

		private void ApplyUiLanguage()
		{
			Text = Resources.SetDetectorParameterTitle;
			// Index 0 gets the detector caption; any other index gets the zone caption.
			lblCaption.Text = m_locationIndex == 0 ? Resources.DetectorLocation : Resources.ZoneLocation;
			btnOk.Text = Resources.Ok;
			btnCancel.Text = Resources.Cancel;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);

			// The request is queued whenever the dialog closes with OK, even if the text is
			// unchanged. Any other result queues nothing.
			if (DialogResult.OK == DialogResult)
			{
				m_detector.Communication.AddCommand(new SetDeviceNameRequest(m_detector, txtLocation.Text, m_locationIndex));
			}
		}

		private void InitializeComponent()
		{
			this.lblCaption = new Label();
			this.txtLocation = new TextBox();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// lblCaption
			// 
			this.lblCaption.AutoSize = true;
			this.lblCaption.Location = new Point(12, 15);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new Size(51, 13);
			this.lblCaption.TabIndex = 0;
			this.lblCaption.Text = "Location:";
			// 
			// txtLocation
			// 
			this.txtLocation.Location = new Point(12, 36);
			this.txtLocation.Name = "txtLocation";
			this.txtLocation.Size = new Size(360, 20);
			this.txtLocation.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new Point(216, 72);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(297, 72);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// DetectorLocationForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(384, 107);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.txtLocation);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Name = "DetectorLocationForm";
			this.Text = "Location";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
