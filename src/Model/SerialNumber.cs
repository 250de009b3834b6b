/*
 * Packs a serial number into one int: month in the top byte, year in the next byte and a 16-bit
 * number in the low half. For month 5, year 9 and number 42 the packed value is 0x0509002A.
 * FullForm then gives 05/09 00042 and ShortForm gives 00042.
 */
using System;

using DetectorControlPanel.Properties;


namespace DetectorControlPanel.Model
{
    internal struct SerialNumber : IEquatable<SerialNumber>
    {
        public SerialNumber(byte month, byte year, ushort number)
        {
            m_number = 0;

            m_number |= month << 24;
            m_number |= year << 16;
            m_number |= number;
        }

        public int Month
        {
            get { return m_number >> 24; }
        }

        public int Year
        {
            get { return (m_number & 0x00FF0000) >> 16; }
        }

        public int Number
        {
            get { return m_number & 0x0000FFFF; }
        }

        public string FullForm
        {
            get { return string.Format("{0:00}/{1:00} {2:00000}", Month, Year, Number); }
        }

        public string ShortForm
        {
            get
            {
                // A number of 0xFFFF, with all 16 bits set, is shown as the NA resource text
                // instead of digits.
                if (0xFFFF == Number)
                {
                    return Resources.NA;
                }
                return string.Format("{0:00000}", Number);
            }
        }

        #region Overrides

        public override string ToString()
        {
            return FullForm;
        }

        /// <summary>
        /// Equality and the hash both use the packed int, so two serials match only when month,
        /// year and number all match.
        /// </summary>
        public bool Equals(SerialNumber other)
        {
            return m_number == other.m_number;
        }

        public override bool Equals(object obj)
        {
            if (null == obj)
                return false;

            if (obj is SerialNumber)
            {
                return Equals((SerialNumber)obj);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return m_number;
        }

        #endregion

        private readonly int m_number;
    }
}
