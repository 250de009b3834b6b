/*
 * Shows a modal error dialog captioned like its owner window. The single Close button is both the
 * accept and the cancel button, so Enter, Escape and a click all close it with
 * DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DetectorControlPanel.UI
{
	/// <summary>
	/// Shows an error: what was being done, the exception's message and its full details in a
	/// read-only box. Call Initialize, then ShowDialog.
	/// </summary>
	internal class ErrorForm : Form
	{
		private Label lblMessage;
		private Label lblErrorMessage;
		private TextBox txtDetails;
		private Panel pnlButtons;
		private Button btnClose;

		public ErrorForm()
		{
			InitializeComponent();

			// Set after InitializeComponent, which would otherwise overwrite the localized text
			// with its fixed one.
			btnClose.Text = Properties.Resources.Close;
		}

		/// <summary>
		/// error must not be null, since its Message and ToString() are read without a check;
		/// ToString() also carries the type, stack trace and inner exceptions into the details box.
		/// </summary>
		public void Initialize(string message, Exception error)
		{
			lblMessage.Text = message;
			lblErrorMessage.Text = error.Message;
			txtDetails.Text = error.ToString();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Captioned like the window it reports for.
			Text = Owner?.Text;
		}

		private void InitializeComponent()
		{
			this.lblMessage = new Label();
			this.lblErrorMessage = new Label();
			this.txtDetails = new TextBox();
			this.pnlButtons = new Panel();
			this.btnClose = new Button();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Dock = DockStyle.Top;
			this.lblMessage.Font = new Font(this.Font, FontStyle.Bold);
			this.lblMessage.Location = new Point(9, 9);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new Size(466, 23);
			this.lblMessage.TabIndex = 1;
			this.lblMessage.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblErrorMessage
			// 
			this.lblErrorMessage.Dock = DockStyle.Top;
			this.lblErrorMessage.Location = new Point(9, 32);
			this.lblErrorMessage.Name = "lblErrorMessage";
			this.lblErrorMessage.Size = new Size(466, 36);
			this.lblErrorMessage.TabIndex = 2;
			// 
			// txtDetails
			// 
			this.txtDetails.Dock = DockStyle.Fill;
			this.txtDetails.Location = new Point(9, 68);
			this.txtDetails.Multiline = true;
			this.txtDetails.Name = "txtDetails";
			this.txtDetails.ReadOnly = true;
			this.txtDetails.ScrollBars = ScrollBars.Both;
			this.txtDetails.Size = new Size(466, 236);
			this.txtDetails.TabIndex = 3;
			this.txtDetails.WordWrap = false;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnClose);
			this.pnlButtons.Dock = DockStyle.Bottom;
			this.pnlButtons.Location = new Point(9, 304);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new Size(466, 48);
			this.pnlButtons.TabIndex = 0;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(391, 13);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(75, 23);
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			// 
			// ErrorForm
			// 
			this.AcceptButton = this.btnClose;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(484, 361);
			this.Controls.Add(this.txtDetails);
			this.Controls.Add(this.lblErrorMessage);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.pnlButtons);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ErrorForm";
			this.Padding = new Padding(9);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Error";
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
