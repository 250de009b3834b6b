/*
 * Switches the application's UI culture among a fixed list of supported LCIDs, and only when
 * localized resources for the target can be loaded. SetCulture(int) finds the LCID in
 * SupportedLCIDs, checks that its satellite assembly exists, and passes the culture on to
 * SetCulture(CultureInfo). That overload turns a null or neutral culture into a specific one, sets
 * the default culture and UI culture used by new threads, and raises CurrentCultureChanged. One
 * lazily created instance is shared through Instance.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;

namespace DetectorControlPanel.Globalization
{
	/// <summary>
	/// Single point for culture changing. 
	/// Manages CultureInfo.CurrentUICulture property and raise CurrentCultureChanged when culture is changed.
	/// </summary>
	class CultureManager
	{
		#region Local constants
		public const int DefaultLCID = 1033; //en-US
		#endregion

		#region Local variables
		private static CultureManager ms_instance;
		#endregion

		#region Properties
		public static CultureManager Instance => ms_instance ?? (ms_instance = new CultureManager());

		public static int[] SupportedLCIDs
		{
			get
			{
				// A new array is built on every read, so a caller that changes the result cannot
				// change the supported list.
				return new int[]
				{
					DefaultLCID,
					1049  //Russian(Russia)
				};
			}
		}
		#endregion

		#region Events
		public event EventHandler CurrentCultureChanged;

		private void OnCurrentCultureChanged()
		{
			CurrentCultureChanged?.Invoke(null, EventArgs.Empty);
		}
		#endregion

		#region Operations

		/// <summary>
		/// Sets culture by LCID
		/// </summary>
		public void SetCulture(int lcid)
		{
			try
			{
				// If the current thread already uses the requested culture, nothing happens. For
				// example, asking for 1033 while already on en-US returns here.
				if (Thread.CurrentThread.CurrentUICulture.LCID == lcid)
				{
					return;
				}

				var currentAsm = typeof(Properties.Resources).Assembly;

				CultureInfo culture = null;
				foreach (var supportedLcid in SupportedLCIDs)
				{
					if (supportedLcid == lcid)
					{
						var requestedCulture = new CultureInfo(lcid);
						// When the matching culture has no satellite assembly, the loop stops with
						// culture still null, so the request is silently ignored.
						if (!SatelliteAssemblyExists(currentAsm, requestedCulture))
						{
							break;
						}
						culture = requestedCulture;
						break;
					}
				}
				if (culture != null)
				{
					SetCulture(culture);
				}
			}
			catch (Exception)
			{
			}
		}

		public void SetCulture(CultureInfo cultureInfo)
		{
			CultureInfo culture;
			if (cultureInfo == null)
			{
				// A null argument falls back to a culture built from the invariant culture's name.
				culture = CultureInfo.CreateSpecificCulture(CultureInfo.InvariantCulture.Name);
			}
			else if (cultureInfo.IsNeutralCulture)
			{
				// A neutral culture such as "ru" becomes a specific one such as "ru-RU", because
				// only specific cultures are set as thread defaults.
				culture = CultureInfo.CreateSpecificCulture(cultureInfo.Name);
			}
			else
			{
				culture = cultureInfo;
			}

			if (Thread.CurrentThread.CurrentUICulture.LCID != culture.LCID)
			{
				CultureInfo.DefaultThreadCurrentUICulture = culture;
				CultureInfo.DefaultThreadCurrentCulture = culture;

				OnCurrentCultureChanged();
			}
		}

		internal static bool SatelliteAssemblyExists(Assembly asm, CultureInfo ci)
		{
			try
			{
				// The default culture's resources live in the main assembly, so it needs no
				// satellite.
				if (ci.LCID == DefaultLCID)
					return true;

				asm.GetSatelliteAssembly(ci);
				return true;
			}
			catch (Exception)
			{
				// If the culture's own satellite assembly cannot be loaded, a satellite for its
				// parent culture also counts as available.
				try
				{
					if (ci.Parent != null)
					{
						asm.GetSatelliteAssembly(ci.Parent);
						return true;
					}
				}
				catch (Exception) { }
			}

			return false;
		}

		/// <summary>
		/// Checks whether CultureManager can change culture
		/// </summary>
		public bool CanSwitch()
		{
			return HasSatelliteAssemblies();
		}

		private bool HasSatelliteAssemblies()
		{
			var currentAsm = typeof(Properties.Resources).Assembly;

			foreach (int lcid in SupportedLCIDs)
			{
				if (DefaultLCID == lcid)
					continue;

				try
				{
					var culture = new CultureInfo(lcid);

					if (lcid != DefaultLCID && SatelliteAssemblyExists(currentAsm, culture))
					{
						return true;
					}
				}
				catch (Exception)
				{
				}

			}
			return false;
		}
		#endregion

		#region Internal
		internal static bool IsCyrillicCultureSelectedAndLoaded()
		{
			var currentCI = CultureInfo.CurrentUICulture;
			var currentAsm = typeof(Properties.Resources).Assembly;

			// Returns true only when the UI culture is 1049 and resources for it can be loaded.
			if (currentCI.LCID == 1049 && (SatelliteAssemblyExists(currentAsm, currentCI)))
				return true;

			return false;
		}
		#endregion
	}
}
