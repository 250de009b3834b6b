/*
 * Measures signal noise during a timed run and judges it against threshold values. Start records
 * the setup method, clears the min/max and the results, and restarts the stopwatch. AddSample
 * widens the min/max range only while the stopwatch runs. Stop freezes the clock. If more than 15
 * seconds have passed, it scales the recorded extremes by the factors from SetFactors and compares
 * them with the PL, LL and HL values passed in. Every assignment to Results raises ResultsChanged,
 * including the null assigned by Start, by Reset and by a Stop that came too early.
 */
using DetectorControlPanel.Model.Microwave.Presets;
using System;
using System.Diagnostics;

namespace DetectorControlPanel.Model.Microwave
{
	internal class NoiseImmunityTest
	{
		private readonly TimeSpan MinimalDuration = TimeSpan.FromSeconds(15);
		private double m_factorHL;
		private double m_factorLL;
		private double m_factorPL;

		private double m_minSignal;
		private double m_maxSignal;
		private int m_setupMethod;

		private readonly Stopwatch m_stopWatch;
		private NoiseImmunityTestResults m_testResults;

		public event EventHandler ResultsChanged;

		public NoiseImmunityTest()
		{
			m_stopWatch = new Stopwatch();
			m_testResults = null;
			m_setupMethod = -1;
		}

		public void SetFactors(ThresholdLimitFactors limitFactors)
		{
			if (limitFactors == null)
			{
				m_factorHL = 0;
				m_factorLL = 0;
				m_factorPL = 0;
				return;
			}

			m_factorHL = limitFactors.KHL;
			m_factorLL = limitFactors.KLL;
			m_factorPL = limitFactors.KPL;
		}

		public void Start(int setupMethod)
		{
			m_setupMethod = setupMethod;
			ResetInternal();
			m_stopWatch.Restart();
		}

		public void Stop(int PL, int LL, int HL)
		{
			m_stopWatch.Stop();

			NoiseImmunityTestResults testResults = null;

			// The comparison is strict, so a run of exactly 15 seconds still yields null results.
			if (m_stopWatch.Elapsed > MinimalDuration)
			{
				testResults = GetResults(PL, LL, HL);
			}

			Results = testResults;
		}

		public void AddSample(double sample)
		{
			if (m_stopWatch.IsRunning)
			{
				// Min and max start at 0 rather than at the first sample, so the range always
				// includes 0. For example, samples 3 and 5 give min 0 and max 5.
				m_maxSignal = Math.Max(m_maxSignal, sample);
				m_minSignal = Math.Min(m_minSignal, sample);
			}
		}

		public TimeSpan Elapsed => m_stopWatch.Elapsed;

		public bool IsRunning => m_stopWatch.IsRunning;

		public bool IsMinimalDurationElapsed => m_stopWatch.IsRunning && m_stopWatch.Elapsed > MinimalDuration;

		private int LimitHL
		{
			// Rounds down. With factor 2 and min -3.4 the limit is floor(-6.8) = -7, and the
			// checks compare its absolute value.
			get { return (int)Math.Floor(m_factorHL * m_minSignal); }
		}

		private int LimitLL
		{
			get { return (int)Math.Floor(m_factorLL * m_minSignal); }
		}

		private int LimitPL
		{
			// Rounds up. With factor 1.5 and max 10.2 the limit is ceiling(15.3) = 16.
			get { return (int)Math.Ceiling(m_factorPL * m_maxSignal); }
		}

		public double MinSignal => m_minSignal;

		public double MaxSignal => m_maxSignal;

		public NoiseImmunityTestResults Results
		{
			get
			{
				return m_testResults;
			}
			private set
			{
				m_testResults = value;
				ResultsChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public int CompletedPercent
		{
			get
			{
				// For example, 7.5 s of the 15 s minimum gives 50. Any time past 15 s is capped at
				// 100.
				var progress = m_stopWatch.Elapsed.TotalMilliseconds / MinimalDuration.TotalMilliseconds;
				progress = 100 * progress;
				return (int)Math.Min(progress, 100);
			}
		}

		/// <summary>
		/// Setup method Special2 limits both the sanity check and the threshold comparison to HL.
		/// </summary>
		public bool CheckHlThresholdOnly => m_setupMethod == SetupMethod.Special2;

		public void Reset()
		{
			m_stopWatch.Stop();
			m_stopWatch.Reset();
			ResetInternal();
		}

		private NoiseImmunityTestResults GetResults(int PL, int LL, int HL)
		{
			var testFailed = false;
			var description = string.Empty;
			var failedLimits = new System.Collections.Generic.Dictionary<string, int>();

			// A limit whose magnitude reaches 100 fails the test outright, with no per-limit
			// details, so failedLimits stays empty.
			if (!AreLimitsAcceptable())
			{
				description = Properties.Resources.VeryBigInterference;
				testFailed = true;
			}
			else
			{
				var problems = 0;

				if (!CheckHlThresholdOnly)
				{
					// PL is compared as a signed value, while LL and HL are compared by absolute
					// value.
					if (LimitPL > PL)
					{
						failedLimits.Add("PL", LimitPL);
						problems++;
					}

					if (Math.Abs(LimitLL) > LL)
					{
						failedLimits.Add("LL", LimitLL);
						problems++;
					}
				}

				if (Math.Abs(LimitHL) > HL)
				{
					failedLimits.Add("HL", LimitHL);
					problems++;
				}

				testFailed = (problems > 0);

				if (testFailed)
				{
					description = Properties.Resources.NoiseImmunityIsBad;
				}
				else
				{
					description = Properties.Resources.NoiseImmunityIsGood;
				}
			}

			return new NoiseImmunityTestResults(!testFailed, description, m_setupMethod, failedLimits);
		}

		private void ResetInternal()
		{
			m_maxSignal = 0;
			m_minSignal = 0;
			Results = null;
		}

		private bool AreLimitsAcceptable()
		{
			if (!CheckHlThresholdOnly)
			{
				if (Math.Abs(LimitLL) >= 100) return false;
				if (Math.Abs(LimitPL) >= 100) return false;
			}
			if (Math.Abs(LimitHL) >= 100) return false;
			return true;
		}
	}
}
