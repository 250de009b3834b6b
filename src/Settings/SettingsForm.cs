/*
 * Shows a dialog whose property grid edits a CommunicationSettings object built from the given
 * ControlPanel. OK and Cancel set the DialogResult, and Enter and Escape map to them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DetectorControlPanel.Model;

namespace DetectorControlPanel.Settings
{
	/// <summary>
	/// Communication settings dialog: a property grid over CommunicationSettings, OK and Cancel.
	/// The caller fills CommunicationSettings before showing it and reads it back after OK.
	/// </summary>
	internal class SettingsForm : Form
	{
		private readonly CommunicationSettings m_communicationSettings;

		private PropertyGrid propertyGrid1;
		private Panel pnlButtons;
		private Button btnOk;
		private Button btnCancel;

		public SettingsForm(ControlPanel controlPanel)
		{
			InitializeComponent();

			// Created once per form and exposed read-only. The grid writes each edit straight into
			// this instance, so pressing Cancel does not undo edits; only the DialogResult tells
			// them apart.
			m_communicationSettings = new CommunicationSettings(controlPanel);

			// Runs after InitializeComponent so the localized captions replace the designer's
			// English texts.
			Text = Properties.Resources.CommunicationSettingsTitle;
			btnOk.Text = Properties.Resources.Ok;
			btnCancel.Text = Properties.Resources.Cancel;
		}

		public CommunicationSettings CommunicationSettings
		{
			get { return m_communicationSettings; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Set here rather than in the constructor, so the grid shows the values the caller
			// assigned after construction.
			propertyGrid1.SelectedObject = m_communicationSettings;
		}

		/// <summary>
		/// The grid fills the space above a 48-pixel button strip. Help and toolbar are hidden, and
		/// NoSort keeps properties unsorted and uncategorized.
		/// </summary>
		private void InitializeComponent()
		{
			this.propertyGrid1 = new PropertyGrid();
			this.pnlButtons = new Panel();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.Dock = DockStyle.Fill;
			this.propertyGrid1.HelpVisible = false;
			this.propertyGrid1.Location = new Point(0, 0);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.PropertySort = PropertySort.NoSort;
			this.propertyGrid1.Size = new Size(334, 152);
			this.propertyGrid1.TabIndex = 0;
			this.propertyGrid1.ToolbarVisible = false;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnOk);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Dock = DockStyle.Bottom;
			this.pnlButtons.Location = new Point(0, 152);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new Size(334, 48);
			this.pnlButtons.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new Point(166, 13);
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
			this.btnCancel.Location = new Point(247, 13);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// SettingsForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(334, 200);
			this.Controls.Add(this.propertyGrid1);
			this.Controls.Add(this.pnlButtons);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Communication Settings";
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
