/*
 * Feeds a trend chart from the detector's signal events. OnInitializeModel creates the request and
 * attaches the handler. Activation clears the chart and adds the request to the regular queue, and
 * deactivation removes it by its command. Each signal value resets the three threshold lines and
 * appends its samples at the reported time.
 */
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Microwave;
using DetectorControlPanel.UI.Trend;

namespace DetectorControlPanel.UI.Microwave
{
	/// <summary>
	/// Trend of the detector's signal with its PL, LL and HL thresholds. The signal is requested
	/// only while the view is active.
	/// </summary>
	internal class SignalCtrl : MicrowaveDetectorBaseCtrl
	{
		private Protocol.Microwave.SignalRequest m_signalRequest;
		private TrendCtrl trendCtrl1;

		public SignalCtrl()
		{
			InitializeComponent();
		}

		protected override void OnInitializeModel()
		{
			base.OnInitializeModel();

			m_signalRequest = new Protocol.Microwave.SignalRequest(Detector);
			Detector.Signal.ValueChanged += OnSignalChanged;
		}

		protected override void OnUninitializeModel()
		{
			// Guards against a Detector that was never set, which OnInitializeModel does not allow
			// for.
			if (Detector != null)
			{
				Detector.Signal.ValueChanged -= OnSignalChanged;
			}

			base.OnUninitializeModel();
		}

		/// <summary>
		/// The trend restarts, so samples from an earlier activation are not joined to new ones.
		/// </summary>
		protected override void OnActivate()
		{
			base.OnActivate();

			trendCtrl1.Clear();
			// Runs on every activation, before the request is queued.
			Detector.SetMaximalSignalBufferDivider();
			Detector.Communication.AddRegularRequest(m_signalRequest);
		}

		protected override void OnDeactivate()
		{
			Detector.Communication.RemoveRegularRequest(m_signalRequest.Command);

			base.OnDeactivate();
		}

		private void OnSignalChanged(object sender, PropertyChangedEventArgs<SignalInfo> e)
		{
			// The lines are set again from every value, before its samples are added, so a
			// threshold changed on the detector shows with the next reply.
			trendCtrl1.SetLevel("PL", e.Value.PositiveThreshold, UiUtilities.ThresholdPLColor);
			trendCtrl1.SetLevel("LL", e.Value.SmallThreshold, UiUtilities.ThresholdLLColor);
			trendCtrl1.SetLevel("HL", e.Value.BigThreshold, UiUtilities.ThresholdHLColor);
			trendCtrl1.AddSamples(e.Value.Time, e.Value.SignalSamples);
		}

		private void InitializeComponent()
		{
			this.trendCtrl1 = new DetectorControlPanel.UI.Trend.TrendCtrl();
			this.SuspendLayout();
			// 
			// trendCtrl1
			// 
			this.trendCtrl1.BackColor = System.Drawing.SystemColors.Window;
			this.trendCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trendCtrl1.Location = new System.Drawing.Point(0, 0);
			this.trendCtrl1.Name = "trendCtrl1";
			this.trendCtrl1.Size = new System.Drawing.Size(517, 352);
			this.trendCtrl1.TabIndex = 0;
			// 
			// SignalCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.trendCtrl1);
			this.Name = "SignalCtrl";
			this.Size = new System.Drawing.Size(517, 352);
			this.ResumeLayout(false);

		}
	}
}
