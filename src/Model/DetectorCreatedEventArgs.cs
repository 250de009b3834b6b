/*
 * Event data that hands the newly built detector to DetectorCreated handlers.
 */
using System;


namespace DetectorControlPanel.Model
{
	internal class DetectorCreatedEventArgs : EventArgs
	{
		public DetectorCreatedEventArgs(Detector d)
		{
			Detector = d;
		}

		public Detector Detector { get; }
	}
}
