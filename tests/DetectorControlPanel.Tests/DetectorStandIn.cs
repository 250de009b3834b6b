using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace DetectorControlPanel.Tests
{
	/// <summary>
	/// The detector stand-in at address 7 on one end of a socat pty pair in a temporary folder; the
	/// program opens the other end, ProgramPort. The test runner itself must run with
	/// stubs/serial/libptyioctl.so preloaded, as tests/run.sh does.
	/// </summary>
	internal class DetectorStandIn : IDisposable
	{
		private readonly string m_directory;
		private readonly Process m_socat;
		private readonly Process m_detector;

		/// <param name="type">microwave or tribo</param>
		public DetectorStandIn(string type)
		{
			m_directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_directory);
			ProgramPort = Path.Combine(m_directory, "program");
			string detectorPort = Path.Combine(m_directory, "detector");
			m_socat = TestSupport.Start("socat", $"pty,raw,echo=0,link={ProgramPort} pty,raw,echo=0,link={detectorPort}");
			SpinWait.SpinUntil(() => File.Exists(detectorPort), 5000);
			m_detector = TestSupport.Start("mono", $"\"{TestSupport.Stubs}/DetectorSimulator/bin/Debug/net48/DetectorSimulator.exe\" --type {type} --address 7 {detectorPort}");
		}

		public string ProgramPort { get; }

		/// <summary>
		/// Ends the stand-in, so the detector stops answering.
		/// </summary>
		public void StopAnswering()
		{
			m_detector.Kill();
			m_detector.WaitForExit();
		}

		public void Dispose()
		{
			TestSupport.Stop(m_detector);
			TestSupport.Stop(m_socat);
			Directory.Delete(m_directory, true);
		}
	}
}
