/*
 * Lets a property grid edit a baud rate as an int chosen from a fixed drop-down list. Strings are
 * parsed to int, ints pass through unchanged, and anything else goes to the base converter. The
 * list comes from AvailableBaudRates. Because the values are marked exclusive, the grid offers
 * only those rates and no free text.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO.Ports;
using DetectorControlPanel.Protocol;

namespace DetectorControlPanel.Settings
{
    class BaudRateConverter : TypeConverter
    {
        #region Base Class Overrides

        /// <summary>
        /// Both strings typed in a grid and ints read from stored settings are accepted as sources.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (typeof(string) == sourceType)
            {
                return true;
            }

            if (typeof(int) == sourceType)
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string s = value as string;
            if (s != null)
            {
                // Parsing uses the current culture. For example, "9600" becomes 9600, while a
                // non-numeric string throws FormatException.
                return Int32.Parse(s);
            }

            // An int, which CanConvertFrom accepts, is already a baud rate.
            if (value is int)
            {
                return value;
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returning true limits the grid to the listed rates, so a typed rate that isn't listed
        /// can't be picked from it.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The same fixed list that CommunicationSettings.BaudRate validates against.
            return new StandardValuesCollection(new AvailableBaudRates().BaudRates);
        }

        #endregion
    }
}
