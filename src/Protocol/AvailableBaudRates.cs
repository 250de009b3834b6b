/*
 * Maps the one-based baud rate indices 1 to 8 onto the serial speeds they select, and rejects any
 * speed outside that set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DetectorControlPanel.Protocol
{
  internal class AvailableBaudRates
  {
    public const int DefaultBaudRate = 57600;

    public AvailableBaudRates()
    {
      m_baudRates = new Dictionary<int, int>()
      {
        {1, 1200},
        {2, 2400},
        {3, 4800},
        {4, 9600},
        {5, 19200},
        {6, 38400},
        {7, DefaultBaudRate},
        {8, 115200},
      };
    }

    /// <summary>
    /// Throws KeyNotFoundException for an index outside 1..8, such as 0 or -1.
    /// </summary>
    public int this[int index] => m_baudRates[index];

    public int[] BaudRates => m_baudRates.Values.ToArray();

    public void ValidateBaudRate(int baudRate)
    {
      // The check is on values, not keys: ValidateBaudRate(57600) passes, but ValidateBaudRate(7)
      // throws even though 7 is a valid index.
      if (!m_baudRates.Values.Contains(baudRate))
        throw new NotSupportedException("Baud rate is not supported");
    }

    private readonly Dictionary<int, int> m_baudRates;
  }
}
