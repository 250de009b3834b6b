/*
 * Lets a property grid pick a serial port name. Strings are trimmed, and the drop-down lists the
 * names SerialPort.GetPortNames reports at the moment it is opened. The values are not marked
 * exclusive, so a name that isn't currently present can still be typed.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.IO.Ports;

namespace DetectorControlPanel.Settings
{
    class SerialPortNameConverter : TypeConverter
    {
        #region Base Class Overrides

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (typeof(string) == sourceType)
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
                // Surrounding whitespace is removed. For example, " COM3 " becomes "COM3".
                return s.Trim();
            }
            
            return base.ConvertFrom(context, culture, value);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The list is read again on each call, so ports added or removed while running show up
            // the next time it is opened.
            return new StandardValuesCollection(SerialPort.GetPortNames());
        }

        #endregion
    }
}
