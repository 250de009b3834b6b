/*
 * Dialog that lets the user pick one of four fence types for one detector input and, on OK, sends
 * that choice plus the matching preset parameters to the detector. Init must be called before the
 * form loads, because OnLoad reads the input's current fence type id to preselect a radio button.
 * Checking a radio button fires its CheckedChanged handler, which fills the three picture boxes
 * with that type's images. On closing with OK, GetValue turns the checked button back into an id
 * from 1 to 4, the preset adds its parameters, and one set-parameters request goes out for the
 * input's sensor index.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Triboelectric;
using System.Globalization;
using DetectorControlPanel.Protocol;
using DetectorControlPanel.Model.Triboelectric.Presets;

namespace DetectorControlPanel.UI.Triboelectric
{
	internal class FenceTypeForm : DetectorBaseForm
	{
		TriboelectricDetector m_detector;
		Input m_input;
		/// <summary>
		/// Source of the extra parameters written for each fence type id; TryGetFenceType must know
		/// ids 1 to 4, or an OK close throws.
		/// </summary>
		FenceTypePresets m_fenceTypePresets;

		private IContainer components = null;
		private Panel pnlButtons;
		private Panel pnlRadioButtons;
		private TableLayoutPanel tableLayoutPanel1;
		private RadioButton rbtConcertina;
		private RadioButton rbtHard;
		private RadioButton rbtMedium;
		private RadioButton rbtLight;
		private PictureBox pictureBox1;
		private Button btnOk;
		private Button btnCancel;
		private PictureBox pictureBox3;
		private PictureBox pictureBox2;

		public FenceTypeForm ()
		{
			InitializeComponent();
		}

		public void Init (TriboelectricDetector detector, Input input, FenceTypePresets fenceTypePresets)
		{
			m_detector = detector;
			m_input = input;
			m_fenceTypePresets = fenceTypePresets;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			if (DesignMode)
				return;

			ApplyUiLanguage ();

			// Ids are 1 Light, 2 Medium, 3 Hard and 4 Concertina; any other value leaves no button
			// checked and no images shown, and GetValue then throws on OK unless the user picks a
			// type first.
			int fenceTypeId = m_input.Parameters.FenceTypeId.Value;

			// Each Checked assignment below raises that button's CheckedChanged handler, which
			// also loads the matching three images.
			switch (fenceTypeId)
			{
				case 1:
					rbtLight.Checked = true;
					break;
				case 2:
					rbtMedium.Checked = true;
					break;
				case 3:
					rbtHard.Checked = true;
					break;
				case 4:
					rbtConcertina.Checked = true;
					break;
			}
		}

		void ApplyUiLanguage ()
		{
			TextInfo textInfo = CultureInfo.CurrentCulture.TextInfo;

			Text = textInfo.ToTitleCase (Properties.Resources.FenceType);

			rbtLight.Text =  Properties.Resources.FenceTypeLight;
			rbtMedium.Text = Properties.Resources.FenceTypeMedium;
			rbtHard.Text = Properties.Resources.FenceTypeHard;
			rbtConcertina.Text = Properties.Resources.FenceTypeConcertina;

			btnOk.Text = Properties.Resources.Ok;
			btnCancel.Text = Properties.Resources.Cancel;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);

			// DialogResult is OK only when the OK button closed the form; Cancel and other closes
			// send nothing.
			if ( DialogResult.OK == DialogResult)
			{
				ParameterSet parameters = new ParameterSet();

				int fenceTypeValue = GetValue ();

				parameters.SetParameter (DetectorParameterId.FenceType, fenceTypeValue);

				// The fence type id is set first, then the preset adds its own parameters to the
				// same set, so one request carries both.
				OnBeforeSendSetParametersRequest (fenceTypeValue, parameters);

				m_detector.SendSetParametersRequest ( parameters, m_input.SensorIndex);
			}
		}

		void OnBeforeSendSetParametersRequest (int parameterValue, ParameterSet parameterSet)
		{
			FenceType fenceType;
			// An id with no preset aborts the send with an exception thrown out of OnFormClosing.
			if (!m_fenceTypePresets.TryGetFenceType (parameterValue, out fenceType))
				throw new ApplicationException (string.Format("Unknown fence type {0}", parameterValue));

			FenceTypeUtilities.SetFenceTypeParameters (parameterSet, fenceType);
		}

		int GetValue ()
		{
			if (rbtLight.Checked)
				return 1;
			else if (rbtMedium.Checked)
				return 2;
			else if (rbtHard.Checked)
				return 3;
			else if (rbtConcertina.Checked)
				return 4;
			else
				throw new Exception ("Unexpected");
		}

		private void rbtLight_CheckedChanged(object sender, EventArgs e)
		{
			if (rbtLight.Checked)
			{
				pictureBox1.Image = Properties.Resources.LIGHT_1;
				pictureBox2.Image = Properties.Resources.LIGHT_2;
				pictureBox3.Image = Properties.Resources.LIGHT_3;
			}
		}

		private void rbtMedium_CheckedChanged(object sender, EventArgs e)
		{
			if (rbtMedium.Checked)
			{
				pictureBox1.Image = Properties.Resources.MEDIUM_1;
				pictureBox2.Image = Properties.Resources.MEDIUM_2;
				pictureBox3.Image = Properties.Resources.MEDIUM_3;
			}
		}

		private void rbtHard_CheckedChanged(object sender, EventArgs e)
		{
			if (rbtHard.Checked)
			{
				pictureBox1.Image = Properties.Resources.HARD_1;
				pictureBox2.Image = Properties.Resources.HARD_2;
				pictureBox3.Image = Properties.Resources.HARD_3;
			}
		}

		private void rbtConcertina_CheckedChanged(object sender, EventArgs e)
		{
			if (rbtConcertina.Checked)
			{
				pictureBox1.Image = Properties.Resources.CONCERTINA_1;
				pictureBox2.Image = Properties.Resources.CONCERTINA_2;
				pictureBox3.Image = Properties.Resources.CONCERTINA_3;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.pnlButtons = new Panel();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.pnlRadioButtons = new Panel();
			this.rbtConcertina = new RadioButton();
			this.rbtHard = new RadioButton();
			this.rbtMedium = new RadioButton();
			this.rbtLight = new RadioButton();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.pictureBox3 = new PictureBox();
			this.pictureBox2 = new PictureBox();
			this.pictureBox1 = new PictureBox();
			this.pnlButtons.SuspendLayout();
			this.pnlRadioButtons.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)(this.pictureBox3)).BeginInit();
			((ISupportInitialize)(this.pictureBox2)).BeginInit();
			((ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnOk);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Dock = DockStyle.Bottom;
			this.pnlButtons.Location = new Point(0, 368);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new Size(784, 48);
			this.pnlButtons.TabIndex = 2;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new Point(616, 13);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(697, 13);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// pnlRadioButtons
			// 
			this.pnlRadioButtons.Controls.Add(this.rbtConcertina);
			this.pnlRadioButtons.Controls.Add(this.rbtHard);
			this.pnlRadioButtons.Controls.Add(this.rbtMedium);
			this.pnlRadioButtons.Controls.Add(this.rbtLight);
			this.pnlRadioButtons.Dock = DockStyle.Left;
			this.pnlRadioButtons.Location = new Point(0, 0);
			this.pnlRadioButtons.Name = "pnlRadioButtons";
			this.pnlRadioButtons.Size = new Size(150, 368);
			this.pnlRadioButtons.TabIndex = 0;
			// 
			// rbtConcertina
			// 
			this.rbtConcertina.AutoSize = true;
			this.rbtConcertina.Location = new Point(18, 123);
			this.rbtConcertina.Margin = new Padding(9);
			this.rbtConcertina.Name = "rbtConcertina";
			this.rbtConcertina.Size = new Size(76, 17);
			this.rbtConcertina.TabIndex = 3;
			this.rbtConcertina.TabStop = true;
			this.rbtConcertina.Text = "Concertina";
			this.rbtConcertina.UseVisualStyleBackColor = true;
			this.rbtConcertina.CheckedChanged += new EventHandler(this.rbtConcertina_CheckedChanged);
			// 
			// rbtHard
			// 
			this.rbtHard.AutoSize = true;
			this.rbtHard.Location = new Point(18, 88);
			this.rbtHard.Margin = new Padding(9);
			this.rbtHard.Name = "rbtHard";
			this.rbtHard.Size = new Size(48, 17);
			this.rbtHard.TabIndex = 2;
			this.rbtHard.TabStop = true;
			this.rbtHard.Text = "Hard";
			this.rbtHard.UseVisualStyleBackColor = true;
			this.rbtHard.CheckedChanged += new EventHandler(this.rbtHard_CheckedChanged);
			// 
			// rbtMedium
			// 
			this.rbtMedium.AutoSize = true;
			this.rbtMedium.Location = new Point(18, 53);
			this.rbtMedium.Margin = new Padding(9);
			this.rbtMedium.Name = "rbtMedium";
			this.rbtMedium.Size = new Size(62, 17);
			this.rbtMedium.TabIndex = 1;
			this.rbtMedium.TabStop = true;
			this.rbtMedium.Text = "Medium";
			this.rbtMedium.UseVisualStyleBackColor = true;
			this.rbtMedium.CheckedChanged += new EventHandler(this.rbtMedium_CheckedChanged);
			// 
			// rbtLight
			// 
			this.rbtLight.AutoSize = true;
			this.rbtLight.Location = new Point(18, 18);
			this.rbtLight.Margin = new Padding(9);
			this.rbtLight.Name = "rbtLight";
			this.rbtLight.Size = new Size(48, 17);
			this.rbtLight.TabIndex = 0;
			this.rbtLight.TabStop = true;
			this.rbtLight.Text = "Light";
			this.rbtLight.UseVisualStyleBackColor = true;
			this.rbtLight.CheckedChanged += new EventHandler(this.rbtLight_CheckedChanged);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 49.99999F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Controls.Add(this.pictureBox3, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.pictureBox2, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(150, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new Size(634, 368);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// pictureBox3
			// 
			this.pictureBox3.Dock = DockStyle.Fill;
			this.pictureBox3.Location = new Point(3, 187);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new Size(310, 178);
			this.pictureBox3.SizeMode = PictureBoxSizeMode.Zoom;
			this.pictureBox3.TabIndex = 2;
			this.pictureBox3.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Dock = DockStyle.Fill;
			this.pictureBox2.Location = new Point(319, 3);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new Size(312, 178);
			this.pictureBox2.SizeMode = PictureBoxSizeMode.Zoom;
			this.pictureBox2.TabIndex = 1;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = DockStyle.Fill;
			this.pictureBox1.Location = new Point(3, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(310, 178);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// FenceTypeForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(784, 416);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.pnlRadioButtons);
			this.Controls.Add(this.pnlButtons);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FenceTypeForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Set Fence Type";
			this.pnlButtons.ResumeLayout(false);
			this.pnlRadioButtons.ResumeLayout(false);
			this.pnlRadioButtons.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			((ISupportInitialize)(this.pictureBox3)).EndInit();
			((ISupportInitialize)(this.pictureBox2)).EndInit();
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
