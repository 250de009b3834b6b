/*
 * Exception type that carries only a message and no extra data.
 */
using System;


namespace DetectorControlPanel.Model
{
	internal class PresetValidationException : Exception
	{
		public PresetValidationException(string message)
			: base(message)
		{
		}
	}
}
