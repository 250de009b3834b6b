/*
 * Shared UI values and helpers: colours for thresholds and spectrum charts, a date-time format,
 * status image keys for modes, localized names for fence types and frequency bands, and extension
 * methods for labels and table layout panels.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Triboelectric;
using DetectorControlPanel.Model.Triboelectric.Presets;

namespace DetectorControlPanel.UI
{
	static class UiUtilities
	{
		public static readonly Color ThresholdPLColor = Color.ForestGreen;
		public static readonly Color ThresholdLLColor = Color.SteelBlue;
		public static readonly Color ThresholdHLColor = Color.DarkRed;
		public static readonly Color ThresholdPLBkColor = Color.LightGreen;
		public static readonly Color ThresholdLLBkColor = Color.SkyBlue;
		public static readonly Color ThresholdHLBkColor = Color.LightCoral;
		public static readonly Color SpectrumMaxLevel = Color.LightSkyBlue;
		public static readonly Color SpectrumCurrentLevel = Color.DarkBlue;
		public static readonly Color AlarmTextColor = Color.Red;
		public const string UnknownNumericValue = "-";
		public const string DateTimeFormat = "dd.MM.yyyy HH:mm:ss";

		public static string FormatDateTime(DateTime time)
		{
			return time.ToString(DateTimeFormat);
		}

		public static string GetImageKey(Mode mode)
		{
			if (Mode.Alarm == mode)
				return "StatusAlarm";

			if (Mode.Calibration == mode)
				return "StatusWarning";

			if (Mode.Normal == mode)
				return "StatusOK";

			// Modes other than Alarm, Calibration and Normal get no image key.
			return null;
		}

		public static string GetFenceTypeName(int fenceTypeId, FenceTypePresets presets)
		{
			// Known preset names are matched ignoring case and replaced by localized resource
			// text. Other names are returned as stored, and an unknown id gives a message that
			// includes the id.
			if (presets.TryGetFenceType(fenceTypeId, out FenceType fenceType))
			{
				// translate
				if (string.Compare("Hard", fenceType.Name, StringComparison.OrdinalIgnoreCase) == 0)
					return Properties.Resources.FenceTypeHard;
				if (string.Compare("Medium", fenceType.Name, StringComparison.OrdinalIgnoreCase) == 0)
					return Properties.Resources.FenceTypeMedium;
				if (string.Compare("Light", fenceType.Name, StringComparison.OrdinalIgnoreCase) == 0)
					return Properties.Resources.FenceTypeLight;
				if (string.Compare("Concertina", fenceType.Name, StringComparison.OrdinalIgnoreCase) == 0)
					return Properties.Resources.FenceTypeConcertina;

				return fenceType.Name;
			}

			return string.Format("Unknown fence type '{0}'", fenceTypeId);
		}

		public static string TimeInSecondsToString(int time)
		{
			// Invariant culture keeps the digits plain: 30 gives "30" followed by the localized
			// seconds unit.
			return string.Format("{0} {1}", time.ToString(CultureInfo.InvariantCulture), Properties.Resources.SI_second);
		}

		public static TimeSpan GetAlarmStopWatchDuration()
		{
			return TimeSpan.FromSeconds(3.0);
		}

		public static string FrequencyBandName(FrequencyBand frequencyBand)
		{
			switch (frequencyBand)
			{
				case FrequencyBand.F1:
					return Properties.Resources.Overcome;

				case FrequencyBand.F2:
					return Properties.Resources.Destruction;
			}

			// Bands other than F1 and F2 give "Unknown" followed by the enum value's name.
			return string.Format("Unknown {0}", frequencyBand);
		}

		public static void SetLabelText(this Label label, string text)
		{
			// Appends a colon, so "Zone" becomes "Zone:".
			label.Text = string.Format("{0}:", text);
		}

		/// <summary>
		/// Returns the first control, in Controls order, whose cell position matches both column
		/// and row, or null if no control does.
		/// </summary>
		public static Control GetAnyControlAt(this TableLayoutPanel panel, int column, int row)
		{
			foreach (Control control in panel.Controls)
			{
				TableLayoutPanelCellPosition position = panel.GetCellPosition(control);
				if ((position.Column != column) || (position.Row != row))
					continue;

				return control;
			}

			return null;
		}
	}
}
