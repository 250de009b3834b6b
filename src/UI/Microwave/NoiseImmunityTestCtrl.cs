/*
 * Drives a noise immunity run from the view. Test sets the limit factors, starts a
 * NoiseImmunityTest and queues a request that switches the device mode on. Each signal value is
 * turned into a percent deviation and fed to the test. Next stops the test with the current PL, LL
 * and HL thresholds and switches the mode off. Results come back through the test's ResultsChanged
 * event and are written as text, while the rest of the view is refreshed from the test's state on
 * each timer tick and after each button.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Microwave;
using DetectorControlPanel.Properties;
using DetectorControlPanel.Protocol;

namespace DetectorControlPanel.UI.Microwave
{
	/// <summary>
	/// Runs the noise immunity test: the detector is kept in calibration while nobody crosses the
	/// zone, each signal level adds its deviation from the average, and after the minimal duration
	/// the limits found are compared with the detector's PL, LL and HL thresholds.
	/// </summary>
	internal class NoiseImmunityTestCtrl : MicrowaveDetectorBaseCtrl
	{
		private readonly NoiseImmunityTest m_test;

		private Label lblState;
		private ProgressBar progressBar;
		private Label lblElapsed;
		private Label lblSignalMin;
		private Label lblSignalMax;
		private Label lblResults;
		private Button btnTest;
		private Button btnNext;
		private Button btnReset;

		public NoiseImmunityTestCtrl()
		{
			InitializeComponent();

			// Created here, not per model, so the test lives as long as the control; its handler
			// stays attached.
			m_test = new NoiseImmunityTest();
			m_test.ResultsChanged += OnResultsChanged;

			Title = Resources.NoiseImmunityTestTitle;
			btnTest.Text = Resources.Test;
			btnNext.Text = Resources.NextArrow;
			btnReset.Text = Resources.Reset;
			// Run once so the buttons and labels show the idle state before the first tick.
			UpdateView();
		}

		protected override void OnInitializeModel()
		{
			base.OnInitializeModel();

			Detector.SignalLevel.Signal.ValueChanged += OnSignalChanged;
		}

		protected override void OnUninitializeModel()
		{
			Detector.SignalLevel.Signal.ValueChanged -= OnSignalChanged;

			base.OnUninitializeModel();
		}

		/// <summary>
		/// Leaving the tab during a run resets it, so the detector does not stay in calibration.
		/// </summary>
		protected override void OnDeactivate()
		{
			if (m_test.IsRunning)
			{
				ResetTest();
			}

			base.OnDeactivate();
		}

		protected override void OnUpdateViewOnTimer()
		{
			base.OnUpdateViewOnTimer();

			UpdateView();
		}

		private void UpdateView()
		{
			// Assigned straight to a bar with the default range of 0 to 100, so the test's
			// percentage must stay in that range or the assignment throws.
			progressBar.Value = m_test.CompletedPercent;
			// The cast truncates, so 59.9 elapsed seconds shows as 59.
			lblElapsed.Text = string.Format("{0}: {1}", Resources.Elapsed, UiUtilities.TimeInSecondsToString((int)m_test.Elapsed.TotalSeconds));
			lblSignalMin.Text = string.Format("{0} {1:F0} %", Resources.SignalMin, m_test.MinSignal);
			lblSignalMax.Text = string.Format("{0} {1:F0} %", Resources.SignalMax, m_test.MaxSignal);
			lblState.Text = m_test.IsRunning
				? string.Format("{0}{1}{2}", Resources.DoNotCrossTheDetectionZone, Environment.NewLine, Resources.TestIsRunning)
				: string.Empty;

			// Test is enabled only between runs, Next only once the minimal duration has passed,
			// and Reset whenever there is a run or results to clear.
			btnTest.Enabled = !m_test.IsRunning;
			btnNext.Enabled = m_test.IsMinimalDurationElapsed;
			btnReset.Enabled = m_test.IsRunning || m_test.Results != null;
		}

		private void OnSignalChanged(object sender, PropertyChangedEventArgs<SignalDetails> e)
		{
			// Samples outside a run are ignored by the test itself.
			m_test.AddSample(Detector.GetPercentDeviation(e.Value.LevelAvg, e.Value.Level));
		}

		private void OnResultsChanged(object sender, EventArgs e)
		{
			NoiseImmunityTestResults results = m_test.Results;
			// A null result empties the label.
			if (results == null)
			{
				lblResults.Text = string.Empty;
				return;
			}

			var text = new StringBuilder(results.Description);
			foreach (string thresholdName in new[] { "PL", "LL", "HL" })
			{
				// Only failed limits add a line, e.g. a failed LL limit of 40 appends the Limit
				// text followed by "LL: 40" under the description.
				if (results.TryGetFailedLimit(thresholdName, out int limit))
				{
					text.AppendLine();
					text.AppendFormat("{0} {1}: {2}", Resources.Limit, thresholdName, limit);
				}
			}

			lblResults.Text = text.ToString();
		}

		private void btnTest_Click(object sender, EventArgs e)
		{
			// The cast requires microwave model info; without sensitivity presets, null factors
			// are passed to the test.
			var presets = ((MicrowaveDetectorModelInfo)Detector.ModelInfo).SensitivityPresets;
			m_test.SetFactors(presets?.LimitFactors);
			// The factors are set before Start, and the setup method in force at that moment is
			// handed to the run.
			m_test.Start(Detector.Parameters.SetupMethod.Value);
			Detector.Communication.AddCommand(new SetDeviceModeRequest(Detector, true));
			UpdateView();
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			// The thresholds are read at the moment Next is pressed, and the results are compared
			// with those values.
			m_test.Stop(Detector.Parameters.ThresholdPL.Value, Detector.Parameters.ThresholdLL.Value, Detector.Parameters.ThresholdHL.Value);
			Detector.Communication.AddCommand(new SetDeviceModeRequest(Detector, false));
			UpdateView();
		}

		private void btnReset_Click(object sender, EventArgs e)
		{
			ResetTest();
		}

		/// <summary>
		/// Clears the run and its results; a run still going also ends the calibration.
		/// </summary>
		private void ResetTest()
		{
			// Checked before m_test.Reset(), so it sees the state before resetting; clearing the
			// results of a finished run sends no request.
			if (m_test.IsRunning)
			{
				Detector.Communication.AddCommand(new SetDeviceModeRequest(Detector, false));
			}

			m_test.Reset();
			UpdateView();
		}

		private void InitializeComponent()
		{
			this.lblState = new Label();
			this.progressBar = new ProgressBar();
			this.lblElapsed = new Label();
			this.lblSignalMin = new Label();
			this.lblSignalMax = new Label();
			this.lblResults = new Label();
			this.btnTest = new Button();
			this.btnNext = new Button();
			this.btnReset = new Button();
			this.SuspendLayout();
			// 
			// lblState
			// 
			this.lblState.Font = new Font(this.Font, FontStyle.Bold);
			this.lblState.Location = new Point(3, 10);
			this.lblState.Name = "lblState";
			this.lblState.Size = new Size(600, 40);
			this.lblState.TabIndex = 0;
			// 
			// progressBar
			// 
			this.progressBar.Location = new Point(3, 58);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(400, 23);
			this.progressBar.TabIndex = 2;
			// 
			// lblElapsed
			// 
			this.lblElapsed.AutoSize = true;
			this.lblElapsed.Location = new Point(415, 63);
			this.lblElapsed.Name = "lblElapsed";
			this.lblElapsed.Size = new Size(0, 13);
			this.lblElapsed.TabIndex = 3;
			// 
			// lblSignalMin
			// 
			this.lblSignalMin.AutoSize = true;
			this.lblSignalMin.Location = new Point(3, 93);
			this.lblSignalMin.Name = "lblSignalMin";
			this.lblSignalMin.Size = new Size(0, 13);
			this.lblSignalMin.TabIndex = 4;
			// 
			// lblSignalMax
			// 
			this.lblSignalMax.AutoSize = true;
			this.lblSignalMax.Location = new Point(3, 113);
			this.lblSignalMax.Name = "lblSignalMax";
			this.lblSignalMax.Size = new Size(0, 13);
			this.lblSignalMax.TabIndex = 5;
			// 
			// lblResults
			// 
			this.lblResults.Location = new Point(3, 140);
			this.lblResults.Name = "lblResults";
			this.lblResults.Size = new Size(600, 90);
			this.lblResults.TabIndex = 6;
			// 
			// btnTest
			// 
			this.btnTest.Location = new Point(3, 240);
			this.btnTest.Name = "btnTest";
			this.btnTest.Size = new Size(100, 25);
			this.btnTest.TabIndex = 7;
			this.btnTest.Text = "Test";
			this.btnTest.UseVisualStyleBackColor = true;
			this.btnTest.Click += new EventHandler(this.btnTest_Click);
			// 
			// btnNext
			// 
			this.btnNext.Location = new Point(109, 240);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new Size(100, 25);
			this.btnNext.TabIndex = 8;
			this.btnNext.Text = ">";
			this.btnNext.UseVisualStyleBackColor = true;
			this.btnNext.Click += new EventHandler(this.btnNext_Click);
			// 
			// btnReset
			// 
			this.btnReset.Location = new Point(215, 240);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new Size(100, 25);
			this.btnReset.TabIndex = 9;
			this.btnReset.Text = "Reset";
			this.btnReset.UseVisualStyleBackColor = true;
			this.btnReset.Click += new EventHandler(this.btnReset_Click);
			// 
			// NoiseImmunityTestCtrl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.btnReset);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnTest);
			this.Controls.Add(this.lblResults);
			this.Controls.Add(this.lblSignalMax);
			this.Controls.Add(this.lblSignalMin);
			this.Controls.Add(this.lblElapsed);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.lblState);
			this.Name = "NoiseImmunityTestCtrl";
			this.Size = new Size(610, 280);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
