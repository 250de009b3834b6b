// Stands in for the detector device: its stored settings and its generated readings.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DetectorSimulator
{
	/// <summary>
	/// One detector: a microwave one (model code 0x34) or a triboelectric one with four inputs.
	/// Keeps what the set commands write and answers the reads from it. Levels, signals and spectra
	/// follow a slow wave with a little noise, and for the last 5 s of every 40 s one channel has an
	/// intrusion (triboelectric: each input and band in turn). The alarm bits come from the levels
	/// and the stored thresholds.
	/// </summary>
	class Detector
	{
		const int SignalSamples = 100;
		const double SampleSeconds = 0.05;
		const double SwingSeconds = 1.25;
		const int MicrowaveAverage = 3000;
		const int TriboelectricRest = 200; // under the thresholds stored at the start
		const int TriboelectricIntrusion = 450; // adds up past the fence types' thresholds
		const int TriboelectricScanFactor = 10; // onto the scan chart's 16-bit ADC scale
		const int SupplyRaw = 260; // 12 V

		static readonly Encoding m_encoding = Encoding.GetEncoding(1251);

		readonly bool m_tribo;
		readonly int m_inputCount;
		readonly byte[][] m_parameters;
		readonly byte[] m_name = new byte[100];
		byte[] m_relays;
		bool m_calibration;
		readonly int[] m_alarmBits;
		readonly long[] m_lastSignalSamples;
		TimeSpan m_clockOffset;
		readonly List<Tuple<DateTime, string>> m_log = new List<Tuple<DateTime, string>>();
		readonly DateTime m_start = DateTime.Now;
		readonly Random m_random = new Random();

		public Detector(bool tribo, byte address)
		{
			m_tribo = tribo;
			m_inputCount = tribo ? 4 : 1;
			Address = address;
			m_parameters = new byte[m_inputCount][];
			m_alarmBits = new int[m_inputCount];
			// No signal was sent yet: the first reply of each channel carries SignalSamples.
			m_lastSignalSamples = new long[2 * m_inputCount];
			for (int i = 0; i < m_lastSignalSamples.Length; i++)
				m_lastSignalSamples[i] = -SignalSamples;
			for (int i = 0; i < m_inputCount; i++)
			{
				var block = new byte[25];
				block[1] = 7; // 57600
				block[2] = 1;
				block[3] = 3;
				if (tribo)
				{
					block[0] = (byte)(i + 1);
					block[4] = 1;
					block[7] = 2; // fence type "Medium" with its thresholds and hardness
					Put(block, 9, 350);
					Put(block, 11, 450);
					block[15] = 15;
					block[16] = 10;
					block[17] = 4;
					block[18] = 5;
					block[19] = 20;
					block[20] = 10;
					block[21] = 3;
					block[22] = 5;
				}
				else
				{
					block[7] = 10;
					block[8] = 35;
					Put(block, 9, 30);
					Put(block, 11, 20);
					Put(block, 13, 45);
					block[15] = 1;
					block[16] = 2;
					block[17] = 1;
				}

				block[24] = address;
				m_parameters[i] = block;
			}

			if (tribo)
			{
				m_encoding.GetBytes("Fence").CopyTo(m_name, 0);
				for (int i = 1; i <= m_inputCount; i++)
					m_encoding.GetBytes("Input " + i).CopyTo(m_name, 20 * i);
				m_relays = new byte[] { 0x40, 0x40, 0, 0 };
			}
			else
			{
				m_encoding.GetBytes("Microwave detector").CopyTo(m_name, 0);
				m_relays = new byte[] { 0x40, 0 };
			}

			m_log.Add(Tuple.Create(Now, "Power on"));
		}

		public byte Address { get; private set; }

		DateTime Now => DateTime.Now + m_clockOffset;

		double Seconds => (DateTime.Now - m_start).TotalSeconds;

		/// <summary>
		/// The reply data for a request, or null for a command the detector does not know.
		/// </summary>
		public byte[] Answer(byte command, byte[] data, out byte responseId)
		{
			for (int input = 1; input <= m_inputCount; input++)
			{
				int bits = AlarmBits(input);
				if (bits != 0 && m_alarmBits[input - 1] == 0)
					m_log.Add(Tuple.Create(Now, m_tribo ? string.Format("Alarm, input {0}", input) : "Alarm"));
				m_alarmBits[input - 1] = bits;
			}

			responseId = command;
			switch (command)
			{
				case 0x71:
					var id = new byte[48];
					id[0] = 3;
					id[1] = 2;
					id[2] = 3;
					id[3] = 24;
					Put(id, 4, 1234);
					id[6] = (byte)(m_tribo ? 3 : 2);
					id[7] = (byte)(m_tribo ? 2 : 0x34);
					return id;
				case 0x72:
					return m_name;
				case 0xF2:
					Array.Copy(data, m_name, Math.Min(data.Length, m_name.Length));
					responseId = 0x72;
					return m_name;
				case 0x55:
					return m_relays;
				case 0xC0:
					m_relays = data;
					responseId = 0x55;
					return m_relays;
				case 0x20:
					return State(data[0]);
				case 0xFD:
					m_calibration = data[0] == 1;
					responseId = 0x20;
					return State(1);
				case 0x10:
					return SignalLevel(data[0]);
				case 0x30:
					return (byte[])m_parameters[m_tribo ? data[0] - 1 : 0].Clone();
				case 0xB0:
					m_parameters[m_tribo ? data[0] - 1 : 0] = (byte[])data.Clone();
					// The reply still comes from the old address; byte 24 is the address from now on.
					Address = data[24];
					foreach (byte[] block in m_parameters)
						block[24] = Address;
					responseId = 0x30;
					return data;
				case 0x61:
					return LogRecord((data[0] << 8) | data[1]);
				case 0xC1:
					m_log.Clear();
					responseId = 0x61;
					return LogRecord(0);
				case 0xC2:
					m_clockOffset = new DateTime(2000 + data[0], data[1], data[2], data[3], data[4], data[5]) - DateTime.Now;
					m_log.Add(Tuple.Create(Now, "Clock set"));
					responseId = 0x61;
					return LogRecord(m_log.Count);
				case 0x50:
					return Scan(data[0]);
				case 0x40:
					return Signal(data[0]);
				default:
					return null;
			}
		}

		byte[] State(int input)
		{
			var data = new byte[10];
			int bits = m_alarmBits[input - 1];
			if (m_tribo)
				data[0] = (byte)input;
			data[2] = (byte)((bits != 0 ? 1 | bits : 0) | (m_calibration ? 0x40 : 0));
			return data;
		}

		/// <summary>
		/// Alarm bits from the levels of the last swing against the stored thresholds. Microwave:
		/// bits 1 to 3 for PL, LL and HL; triboelectric: bits 1 and 2 for F1 and F2.
		/// </summary>
		int AlarmBits(int input)
		{
			int count = (int)(SwingSeconds / SampleSeconds);
			if (!m_tribo)
			{
				double[] levels = Levels(Seconds, 0, count);
				double[] thresholds = MicrowaveThresholds();
				return (levels.Max() > thresholds[0] ? 2 : 0) | (levels.Min() < thresholds[1] ? 4 : 0) | (levels.Min() < thresholds[2] ? 8 : 0);
			}

			int bits = 0;
			for (int band = 0; band < 2; band++)
			{
				int channel = Channel(input, band);
				if (Levels(Seconds, channel, count).Max() > Threshold(channel))
					bits |= 2 << band;
			}

			return bits;
		}

		byte[] SignalLevel(int input)
		{
			var data = new byte[17];
			double seconds = Seconds;
			Put(data, 1, SupplyRaw);
			if (m_tribo)
			{
				data[0] = (byte)input;
				Put(data, 3, Level(seconds, Channel(input, 0)));
				Put(data, 7, Level(seconds, Channel(input, 1)));
				Put(data, 13, 1000);
				data[15] = 21;
				data[16] = 5;
			}
			else
			{
				Put(data, 3, MicrowaveAverage);
				Put(data, 5, Level(seconds, 0));
				Put(data, 11, MaxLevel(seconds, 0));
				data[14] = 3;
			}

			return data;
		}

		/// <summary>
		/// Microwave: eight bins from byte 1; triboelectric: ten F1 bins from byte 1 and ten F2
		/// bins from byte 41 of the input in the echo, the levels times TriboelectricScanFactor. Each
		/// bin is the current value, then the maximum.
		/// </summary>
		byte[] Scan(byte echo)
		{
			var data = new byte[85];
			data[0] = echo;
			// Echo 0 ends a triboelectric scan; its reply has no bins.
			if (m_tribo && echo == 0)
				return data;

			double seconds = Seconds;
			int bins = m_tribo ? 10 : 8;
			double factor = m_tribo ? TriboelectricScanFactor : 1;
			for (int band = 0; band < (m_tribo ? 2 : 1); band++)
			{
				int channel = Channel(echo / 10, band);
				for (int i = 0; i < bins; i++)
				{
					double share = factor * (bins - i) / bins;
					Put(data, 1 + 40 * band + 4 * i, Level(seconds - i, channel) * share);
					Put(data, 3 + 40 * band + 4 * i, MaxLevel(seconds, channel) * share);
				}
			}

			return data;
		}

		/// <summary>
		/// The samples of the channel taken since its previous reply, at most SignalSamples, from
		/// byte 13; microwave adds thresholds, gain and average.
		/// </summary>
		byte[] Signal(byte echo)
		{
			int channel = Channel(echo / 10, echo % 10 - 1);
			long sample = (long)(Seconds / SampleSeconds);
			int count = (int)Math.Min(SignalSamples, sample - m_lastSignalSamples[channel]);
			m_lastSignalSamples[channel] = sample;
			var data = new byte[13 + 2 * count];
			data[0] = echo;
			if (!m_tribo)
			{
				double[] thresholds = MicrowaveThresholds();
				for (int i = 0; i < 3; i++)
					Put(data, 3 + 2 * i, thresholds[i]);
				data[9] = 3;
				Put(data, 11, MicrowaveAverage);
			}

			double[] levels = Levels(sample * SampleSeconds, channel, count);
			for (int i = 0; i < count; i++)
				Put(data, 13 + 2 * i, levels[i]);
			return data;
		}

		/// <summary>
		/// PL above the average, LL and HL below it, each by its stored percentage.
		/// </summary>
		double[] MicrowaveThresholds()
		{
			byte[] block = m_parameters[0];
			return new double[]
			{
				MicrowaveAverage * (100 + Word(block, 9)) / 100.0,
				MicrowaveAverage * (100 - Word(block, 11)) / 100.0,
				MicrowaveAverage * (100 - Word(block, 13)) / 100.0,
			};
		}

		/// <summary>
		/// The stored triboelectric threshold of the channel's band.
		/// </summary>
		int Threshold(int channel) => Word(m_parameters[channel / 2], 9 + 2 * (channel % 2));

		/// <summary>
		/// Message id from 1; an id outside the log answers year 0xFF.
		/// </summary>
		byte[] LogRecord(int id)
		{
			bool exists = id >= 1 && id <= m_log.Count;
			byte[] text = exists ? m_encoding.GetBytes(m_log[id - 1].Item2) : new byte[0];
			var data = new byte[10 + text.Length];
			Put(data, 0, m_log.Count);
			Put(data, 2, id);
			data[4] = 0xFF;
			if (exists)
			{
				DateTime time = m_log[id - 1].Item1;
				data[4] = (byte)(time.Year - 2000);
				data[5] = (byte)time.Month;
				data[6] = (byte)time.Day;
				data[7] = (byte)time.Hour;
				data[8] = (byte)time.Minute;
				data[9] = (byte)time.Second;
			}

			text.CopyTo(data, 10);
			return data;
		}

		int Channel(int input, int band) => m_tribo ? (input - 1) * 2 + band : 0;

		static bool IsIntrusion(double seconds) => seconds % 40 >= 35;

		int IntrusionChannel(double seconds) => m_tribo ? (int)(seconds / 40) % (m_inputCount * 2) : 0;

		/// <summary>
		/// A raw level of the channel at the moment: a 20 s wave with noise. Triboelectric: on a
		/// fixed scale, about TriboelectricRest at rest and TriboelectricIntrusion more in an
		/// intrusion; microwave: around the average, swinging past PL above and LL and HL below in
		/// an intrusion.
		/// </summary>
		double Level(double seconds, int channel)
		{
			double wave = Math.Sin(2 * Math.PI * seconds / 20 + channel);
			double noise = m_random.NextDouble() - 0.5;
			bool intrusion = IsIntrusion(seconds) && IntrusionChannel(seconds) == channel;
			if (m_tribo)
				return TriboelectricRest * (1 + 0.2 * wave + 0.06 * noise) + (intrusion ? TriboelectricIntrusion : 0);
			double swing = intrusion ? 0.7 * Math.Sin(2 * Math.PI * seconds / SwingSeconds) : 0;
			return MicrowaveAverage * (1 + 0.1 * wave + 0.04 * noise + swing);
		}

		/// <summary>
		/// The count levels of the channel up to the moment, one every SampleSeconds, oldest first.
		/// </summary>
		double[] Levels(double seconds, int channel, int count)
		{
			var levels = new double[count];
			for (int i = 0; i < count; i++)
				levels[i] = Level(seconds - (count - 1 - i) * SampleSeconds, channel);
			return levels;
		}

		double MaxLevel(double seconds, int channel) => Levels(seconds, channel, SignalSamples).Max();

		static int Word(byte[] block, int offset) => (block[offset] << 8) | block[offset + 1];

		static void Put(byte[] data, int offset, double value)
		{
			var raw = (ushort)Math.Max(0, Math.Min(ushort.MaxValue, value));
			data[offset] = (byte)(raw >> 8);
			data[offset + 1] = (byte)raw;
		}
	}
}
