// Stands in for the detector device: one microwave or triboelectric detector answering the
// control panel on a serial line (one end of a socat pty pair, opened with stubs/serial/libptyioctl.so
// preloaded).
using System;
using System.IO.Ports;

namespace DetectorSimulator
{
	/// <summary>
	/// DetectorSimulator.exe [--type microwave|tribo] [--address N] PORT: reads requests
	/// (0xB5, address, command, N, N data bytes, checksum), logs each one and writes the reply.
	/// </summary>
	static class Program
	{
		static int Main(string[] args)
		{
			bool tribo = false;
			byte address = 1;
			string portName = null;
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--type":
						tribo = args[++i] == "tribo";
						break;
					case "--address":
						address = byte.Parse(args[++i]);
						break;
					default:
						portName = args[i];
						break;
				}
			}

			if (portName == null)
			{
				Console.Error.WriteLine("usage: DetectorSimulator.exe [--type microwave|tribo] [--address N] PORT");
				return 2;
			}

			var detector = new Detector(tribo, address);
			using (var port = new SerialPort(portName, 57600))
			{
				port.Open();
				Console.WriteLine("{0} detector, address {1}, on {2}", tribo ? "triboelectric" : "microwave", address, portName);
				while (true)
				{
					if (port.ReadByte() != 0xB5)
						continue;

					byte[] header = Read(port, 3);
					byte[] data = Read(port, header[2]);
					int checkSum = port.ReadByte();
					Console.WriteLine("rx 0x{0:X2} to {1}: {2}", header[1], header[0], BitConverter.ToString(data));

					int sum = header[0] + header[1] + header[2];
					foreach (byte b in data)
						sum += b;
					if ((sum & 0xFF) != checkSum)
					{
						Console.WriteLine("   bad checksum, ignored");
						continue;
					}

					// Requests to another detector get no reply.
					if (header[0] != detector.Address && header[0] != 253)
						continue;

					// The reply carries the address the detector has when it answers.
					byte from = detector.Address;
					byte[] reply = detector.Answer(header[1], data, out byte responseId);
					if (reply == null)
					{
						Console.WriteLine("   unknown command, no reply");
						continue;
					}

					var packet = new byte[reply.Length + 6];
					packet[0] = 0xB5;
					packet[2] = from;
					packet[3] = responseId;
					packet[4] = (byte)reply.Length;
					reply.CopyTo(packet, 5);
					for (int i = 1; i < packet.Length - 1; i++)
						packet[packet.Length - 1] += packet[i];
					port.Write(packet, 0, packet.Length);
				}
			}
		}

		static byte[] Read(SerialPort port, int count)
		{
			var result = new byte[count];
			for (int done = 0; done < count; )
				done += port.Read(result, done, count - done);
			return result;
		}
	}
}
