/*
 * Shows the six static CommunicationStatistics counters in a two-column table of captions and
 * values. They are read once on load and then on every timer tick until the window closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.UI
{
	/// <summary>
	/// Developer-mode window with the six communication counters, refreshed by a timer while it is
	/// open.
	/// </summary>
	internal class CommunicationStatisticsForm : Form
	{
		private IContainer components;
		private Timer timer1;
		private TableLayoutPanel tableLayoutPanel1;
		private Label lblSentLabel;
		private Label lblSent;
		private Label lblReceivedLabel;
		private Label lblReceived;
		private Label lblCheckSumErrorsLabel;
		private Label lblCheckSumErrors;
		private Label lblValidationErrorsLabel;
		private Label lblValidationErrors;
		private Label lblProtocolErrorsLabel;
		private Label lblProtocolErrors;
		private Label lblTimeoutsLabel;
		private Label lblTimeouts;

		public CommunicationStatisticsForm()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Reading once before the timer starts replaces the designer's "0" at once instead of
			// after the first 500 ms interval.
			UpdateCounters();
			timer1.Enabled = true;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Stopped on close so no later tick writes to the labels of a closed form.
			timer1.Enabled = false;

			base.OnFormClosed(e);
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			UpdateCounters();
		}

		/// <summary>
		/// Each counter is read fresh on every call and formatted with ToString. Nothing is cached,
		/// so values shown together are not guaranteed to come from one instant.
		/// </summary>
		private void UpdateCounters()
		{
			lblSent.Text = CommunicationStatistics.SentPacketCount.ToString();
			lblReceived.Text = CommunicationStatistics.ReceivedPacketCount.ToString();
			lblCheckSumErrors.Text = CommunicationStatistics.CheckSumErrorCount.ToString();
			lblValidationErrors.Text = CommunicationStatistics.PacketValidationErrorCount.ToString();
			lblProtocolErrors.Text = CommunicationStatistics.ProtocolErrorCount.ToString();
			lblTimeouts.Text = CommunicationStatistics.TimeoutCount.ToString();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The timer ticks every 500 ms. It belongs to components, so Dispose releases it. Captions
		/// autosize in the first column, and values take the rest of the width.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.timer1 = new Timer(this.components);
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.lblSentLabel = new Label();
			this.lblSent = new Label();
			this.lblReceivedLabel = new Label();
			this.lblReceived = new Label();
			this.lblCheckSumErrorsLabel = new Label();
			this.lblCheckSumErrors = new Label();
			this.lblValidationErrorsLabel = new Label();
			this.lblValidationErrors = new Label();
			this.lblProtocolErrorsLabel = new Label();
			this.lblProtocolErrors = new Label();
			this.lblTimeoutsLabel = new Label();
			this.lblTimeouts = new Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Interval = 500;
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.lblSentLabel, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.lblSent, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.lblReceivedLabel, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.lblReceived, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.lblCheckSumErrorsLabel, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.lblCheckSumErrors, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.lblValidationErrorsLabel, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.lblValidationErrors, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.lblProtocolErrorsLabel, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.lblProtocolErrors, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.lblTimeoutsLabel, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.lblTimeouts, 1, 5);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(6, 6);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new Padding(3);
			this.tableLayoutPanel1.RowCount = 6;
			this.tableLayoutPanel1.Size = new Size(252, 169);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// lblSentLabel
			// 
			this.lblSentLabel.AutoSize = true;
			this.lblSentLabel.Margin = new Padding(3, 6, 3, 6);
			this.lblSentLabel.Name = "lblSentLabel";
			this.lblSentLabel.TabIndex = 0;
			this.lblSentLabel.Text = "Sent packets:";
			// 
			// lblSent
			// 
			this.lblSent.AutoSize = true;
			this.lblSent.Margin = new Padding(3, 6, 3, 6);
			this.lblSent.Name = "lblSent";
			this.lblSent.TabIndex = 1;
			this.lblSent.Text = "0";
			// 
			// lblReceivedLabel
			// 
			this.lblReceivedLabel.AutoSize = true;
			this.lblReceivedLabel.Margin = new Padding(3, 6, 3, 6);
			this.lblReceivedLabel.Name = "lblReceivedLabel";
			this.lblReceivedLabel.TabIndex = 2;
			this.lblReceivedLabel.Text = "Received packets:";
			// 
			// lblReceived
			// 
			this.lblReceived.AutoSize = true;
			this.lblReceived.Margin = new Padding(3, 6, 3, 6);
			this.lblReceived.Name = "lblReceived";
			this.lblReceived.TabIndex = 3;
			this.lblReceived.Text = "0";
			// 
			// lblCheckSumErrorsLabel
			// 
			this.lblCheckSumErrorsLabel.AutoSize = true;
			this.lblCheckSumErrorsLabel.Margin = new Padding(3, 6, 3, 6);
			this.lblCheckSumErrorsLabel.Name = "lblCheckSumErrorsLabel";
			this.lblCheckSumErrorsLabel.TabIndex = 4;
			this.lblCheckSumErrorsLabel.Text = "Checksum errors:";
			// 
			// lblCheckSumErrors
			// 
			this.lblCheckSumErrors.AutoSize = true;
			this.lblCheckSumErrors.Margin = new Padding(3, 6, 3, 6);
			this.lblCheckSumErrors.Name = "lblCheckSumErrors";
			this.lblCheckSumErrors.TabIndex = 5;
			this.lblCheckSumErrors.Text = "0";
			// 
			// lblValidationErrorsLabel
			// 
			this.lblValidationErrorsLabel.AutoSize = true;
			this.lblValidationErrorsLabel.Margin = new Padding(3, 6, 3, 6);
			this.lblValidationErrorsLabel.Name = "lblValidationErrorsLabel";
			this.lblValidationErrorsLabel.TabIndex = 6;
			this.lblValidationErrorsLabel.Text = "Packet validation errors:";
			// 
			// lblValidationErrors
			// 
			this.lblValidationErrors.AutoSize = true;
			this.lblValidationErrors.Margin = new Padding(3, 6, 3, 6);
			this.lblValidationErrors.Name = "lblValidationErrors";
			this.lblValidationErrors.TabIndex = 7;
			this.lblValidationErrors.Text = "0";
			// 
			// lblProtocolErrorsLabel
			// 
			this.lblProtocolErrorsLabel.AutoSize = true;
			this.lblProtocolErrorsLabel.Margin = new Padding(3, 6, 3, 6);
			this.lblProtocolErrorsLabel.Name = "lblProtocolErrorsLabel";
			this.lblProtocolErrorsLabel.TabIndex = 8;
			this.lblProtocolErrorsLabel.Text = "Protocol errors:";
			// 
			// lblProtocolErrors
			// 
			this.lblProtocolErrors.AutoSize = true;
			this.lblProtocolErrors.Margin = new Padding(3, 6, 3, 6);
			this.lblProtocolErrors.Name = "lblProtocolErrors";
			this.lblProtocolErrors.TabIndex = 9;
			this.lblProtocolErrors.Text = "0";
			// 
			// lblTimeoutsLabel
			// 
			this.lblTimeoutsLabel.AutoSize = true;
			this.lblTimeoutsLabel.Margin = new Padding(3, 6, 3, 6);
			this.lblTimeoutsLabel.Name = "lblTimeoutsLabel";
			this.lblTimeoutsLabel.TabIndex = 10;
			this.lblTimeoutsLabel.Text = "Timeouts:";
			// 
			// lblTimeouts
			// 
			this.lblTimeouts.AutoSize = true;
			this.lblTimeouts.Margin = new Padding(3, 6, 3, 6);
			this.lblTimeouts.Name = "lblTimeouts";
			this.lblTimeouts.TabIndex = 11;
			this.lblTimeouts.Text = "0";
			// 
			// CommunicationStatisticsForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(264, 181);
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CommunicationStatisticsForm";
			this.Padding = new Padding(6);
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Communication statistics";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
