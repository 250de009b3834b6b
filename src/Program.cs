using System;
using System.Windows.Forms;

namespace DetectorControlPanel
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
	    /// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Blocks in the message loop until the main form closes, then Main returns.
			Application.Run(new MainForm());
		}
	}
}
