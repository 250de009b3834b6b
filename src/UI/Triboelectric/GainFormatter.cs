/*
 * Turns a gain code into display text: codes 0 to 3 give 1, 3, 9 and 27, each step tripling.
 */
using System;

namespace DetectorControlPanel.UI.Triboelectric
{
    class GainFormatter : IValueFormatter
    {
        public string Format(int v)
        {
            switch (v)
            {
                case 0:
                    return "1";
                case 1:
                    return "3";
                case 2:
                    return "9";
                case 3:
                    return "27";
                // Any other code, for example 5, shows as Unknown5.
                default:
                    return String.Format ("Unknown{0}", v);
            }
        }
    }
}
