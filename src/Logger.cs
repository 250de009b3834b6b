/*
 * Holds two named log4net loggers, "Signal" and "Communication", which callers reach through
 * static properties. InitLogger loads log4net's configuration from the application config file and
 * is called from MainForm.OnLoad before other startup work.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace DetectorControlPanel
{
	public static class Logger
	{
		private static log4net.ILog m_signalLog = log4net.LogManager.GetLogger("Signal");
		private static log4net.ILog m_communicationLog = log4net.LogManager.GetLogger("Communication");

		#region Log4Net

		public static log4net.ILog SignalLog
		{
			get
			{
				return m_signalLog;
			}
		}

		public static log4net.ILog CommunicationLog
		{
			get
			{
				return m_communicationLog;
			}
		}
		#endregion

		public static void InitLogger()
		{
			XmlConfigurator.Configure();
		}
	}
}
