/*
 * Small value type naming a detector mode, with three known values and equality by the underlying
 * number. The constructor is private, so other code gets only Normal, Alarm, Calibration or
 * default(Mode). default(Mode) equals Normal because NormalMode is 0.
 */
using System;

using DetectorControlPanel.Properties;

namespace DetectorControlPanel.Model
{
    internal struct Mode : IEquatable<Mode>
    {
        public static readonly Mode Normal = new Mode(NormalMode);
        public static readonly Mode Alarm = new Mode(AlarmMode);
        public static readonly Mode Calibration = new Mode(CalibrationMode);

        private const int NormalMode = 0;
        private const int AlarmMode = 1;
        private const int CalibrationMode = 2;

        private readonly int m_mode;

        private Mode(int mode)
        {
            m_mode = mode;
        }

        /// <summary>
        /// Both operators delegate to Equals, so == and Equals always agree.
        /// </summary>
        public static bool operator ==(Mode a, Mode b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Mode a, Mode b)
        {
            return !a.Equals(b);
        }

        #region IEquatable<Mode> Implementation

        public bool Equals(Mode other)
        {
            return m_mode == other.m_mode;
        }

        #endregion

        /// <summary>
        /// A boxed Mode compares by its number. Null or any other type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (null == obj)
                return false;

            // Exactly this class
            if (obj is Mode)
            {
                return Equals((Mode) obj);
            }

            return false;
        }

        /// <summary>
        /// The hash is the mode number itself, which keeps it consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return m_mode;
        }

        /// <summary>
        /// Known modes return localized resource text.
        /// </summary>
        public override string ToString()
        {
            switch (m_mode)
            {
                case NormalMode:
                    return Resources.Normal;

                case AlarmMode:
                    return Resources.Alarm;

                case CalibrationMode:
                    return Resources.Calibration;

                default:
                    return string.Format("Unknown ({0}", m_mode);
            }
        }
    }
}
