// Stand-in for the sensor board (a device these machines lack). It opens its end of a socat
// pseudo-terminal pair and answers the program's RPC lines ("Class Method arg ...", one reply
// line each: a hex value, or OK) from real register state for the MAX30001 and MAX30205, and
// streams packets in Streaming.cs's format computed from a synthetic signal: an ECG-like
// waveform at a set heart rate with pace edges and R-to-R intervals, BioZ with breathing, and
// optical red/IR/green samples at the same pulse rate with a set red/IR ratio.
// Usage: mono Board.exe PTY [heartRateBpm] [redIrRatio]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using MaximSupport;

namespace Board
{
	class Board
	{
		const double MasterClock = 32768;
		static readonly int[] ResetValues = {
			0x01, 0x000000, 0x02, 0x000003, 0x03, 0x000003, 0x04, 0x780000, 0x05, 0x3FFFFF, 0x0F, 0x510000,
			// Powered up as the board's firmware sets the chip up: ECG, BioZ, pace, DC lead-off
			// and R-to-R on.
			0x10, 0x0E1000, 0x12, 0x004800, 0x14, 0x000000, 0x15, 0x805000, 0x17, 0x000000,
			0x18, 0x201130, 0x1A, 0x0000FF, 0x1D, 0x3FC600, 0x1E, 0x202400 };
		static readonly int[] ReadOnly = { 0x01, 0x0F };

		Dictionary<int, int> max30001 = new Dictionary<int, int>();
		int[] max30205 = new int[4];
		Stream output;
		Thread streamer;
		volatile bool streaming;
		double heartRate;
		double redIrRatio;
		DateTime powerOn = DateTime.UtcNow;

		static void Main(string[] args)
		{
			Board board = new Board(args.Length > 1 ? double.Parse(args[1], CultureInfo.InvariantCulture) : 72,
				args.Length > 2 ? double.Parse(args[2], CultureInfo.InvariantCulture) : 0.5);
			board.Run(args[0]);
		}

		Board(double heartRate, double redIrRatio)
		{
			this.heartRate = heartRate;
			this.redIrRatio = redIrRatio;
			ResetMax30001();
			max30205[1] = 0x00;
			max30205[2] = 0x4B00;
			max30205[3] = 0x5000;
			Convert();
		}

		void ResetMax30001()
		{
			for (int i = 0; i < ResetValues.Length; i += 2)
			{
				max30001[ResetValues[i]] = ResetValues[i + 1];
			}
		}

		void Run(string path)
		{
			output = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite);
			StreamReader input = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1), Encoding.ASCII);
			string line;
			while ((line = input.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0)
				{
					continue;
				}
				// Any call stops the stream first, after the packet in progress.
				StopStream();
				string reply;
				try
				{
					reply = Answer(line.Split(' '));
				}
				catch (Exception)
				{
					reply = "ERR";
				}
				Write(reply + "\n");
			}
		}

		string Answer(string[] call)
		{
			string device = call[0] + " " + call[1];
			switch (device)
			{
				case "MAX30001 ReadReg":
					return max30001[Hex(call[2])].ToString("X6");
				case "MAX30001 WriteReg":
					WriteMax30001(Hex(call[2]), Hex(call[3]) & 0xFFFFFF);
					return "OK";
				case "MAX30001 StartStreaming":
					StartStream(StreamMax30001);
					return "OK";
				case "MAX30101 StartStreaming":
					StartStream(StreamMax30101);
					return "OK";
				case "Board StopStreaming":
					return "OK";
				case "MAX30205 ReadReg":
					int reg = Hex(call[2]);
					if (reg == 0 && (max30205[1] & 0x01) == 0)
					{
						Convert();
					}
					// One byte a register: the high byte of a 16-bit one.
					return (reg == 1 ? max30205[1] : max30205[reg] >> 8).ToString("X2");
				case "MAX30205 WriteReg":
					WriteMax30205(Hex(call[2]), Hex(call[3]) & 0xFF);
					return "OK";
				case "MAX30205 StartConv":
					Convert();
					return "OK";
				case "MAX30205 ReadTemp":
					return ((max30205[0] >> 8) & 0xFF).ToString("X2");
				case "MAX30205 Shutdown":
					max30205[1] = call[2] == "true" ? max30205[1] | 0x01 : max30205[1] & ~0x01;
					return "OK";
			}
			return "ERR";
		}

		static int Hex(string text)
		{
			return int.Parse(text, NumberStyles.HexNumber);
		}

		void WriteMax30001(int address, int value)
		{
			switch (address)
			{
				case 0x08:
					ResetMax30001();
					break;
				case 0x09:
				case 0x0A:
					break;
				default:
					if (max30001.ContainsKey(address) && Array.IndexOf(ReadOnly, address) < 0)
					{
						max30001[address] = value;
					}
					break;
			}
		}

		void WriteMax30205(int reg, int value)
		{
			if (reg == 1)
			{
				max30205[1] = value & 0x7F;
				// The one-shot bit starts a conversion and reads back as 0 once it is done.
				if ((value & 0x80) != 0)
				{
					Convert();
				}
			}
			else if (reg > 1)
			{
				max30205[reg] = value << 8;
			}
		}

		/// <summary>
		/// A reading of the synthetic skin temperature, 1/256 degree C a count, two's complement;
		/// in the extended format (configuration bit 5) the register reads 64 degrees less.
		/// </summary>
		void Convert()
		{
			double seconds = (DateTime.UtcNow - powerOn).TotalSeconds;
			double degrees = 33.5 + 1.5 * Math.Sin(2 * Math.PI * seconds / 120);
			if ((max30205[1] & 0x20) != 0)
			{
				degrees -= 64;
			}
			max30205[0] = (int)Math.Round(degrees * 256) & 0xFFFF;
		}

		void StartStream(ThreadStart body)
		{
			streaming = true;
			streamer = new Thread(body);
			streamer.IsBackground = true;
			streamer.Start();
		}

		void StopStream()
		{
			streaming = false;
			if (streamer != null)
			{
				streamer.Join();
				streamer = null;
			}
		}

		void Write(string text)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(text);
			lock (output)
			{
				output.Write(bytes, 0, bytes.Length);
				output.Flush();
			}
		}

		void SendPacket(int id, int timestamp, List<int> data)
		{
			uint rawId = (uint)(0x55AA0000 | (((0x55 + 0xAA + id) & 0xFF) << 8) | id);
			uint crc = Crc32.crc32Value(0, rawId);
			crc = Crc32.crc32Value(crc, (uint)timestamp);
			crc = Crc32.crc32Value(crc, (uint)data.Count);
			crc = Crc32.crc32(crc, data.ToArray(), (uint)data.Count);
			StringBuilder text = new StringBuilder();
			text.Append(rawId.ToString("X8") + " ");
			text.Append(timestamp.ToString("X") + " ");
			text.Append(((int)((crc & 0xFFFF) << 16) | data.Count).ToString("X") + " ");
			foreach (int word in data)
			{
				text.Append(word.ToString("X") + " ");
			}
			Write(text.ToString());
		}

		/// <summary>
		/// Waits until the stream's clock reaches the given second; false once the stream stops.
		/// </summary>
		bool WaitFor(DateTime start, double seconds)
		{
			while (streaming)
			{
				double late = seconds - (DateTime.UtcNow - start).TotalSeconds;
				if (late <= 0)
				{
					return true;
				}
				Thread.Sleep(Math.Min(40, (int)(late * 1000) + 1));
			}
			return false;
		}

		/// <summary>
		/// Millivolts of an ECG-like beat: P wave, QRS complex and T wave, with the R peak at
		/// phase 0 of every beat.
		/// </summary>
		double Ecg(double seconds)
		{
			double period = 60 / heartRate;
			double phase = seconds % period;
			if (phase > period * 0.7)
			{
				phase -= period;
			}
			return 0.15 * Gauss(phase, -0.2, 0.025) - 0.1 * Gauss(phase, -0.03, 0.01) + 1.0 * Gauss(phase, 0, 0.012)
				- 0.2 * Gauss(phase, 0.03, 0.01) + 0.3 * Gauss(phase, 0.25, 0.05);
		}

		static double Gauss(double x, double centre, double width)
		{
			return Math.Exp(-(x - centre) * (x - centre) / (2 * width * width));
		}

		int Field(int address, int low, int width)
		{
			return (max30001[address] >> low) & ((1 << width) - 1);
		}

		/// <summary>
		/// Streams what CNFG_GEN enables: ECG (with pace tags and R-to-R reports when pace and
		/// CNFG_RTOR1's EN_RTOR are on), BioZ and DC lead-off, at the rates and gains the chip's
		/// configuration registers set.
		/// </summary>
		void StreamMax30001()
		{
			bool ecgOn = Field(0x10, 19, 1) == 1;
			bool bioZOn = Field(0x10, 18, 1) == 1;
			bool paceOn = Field(0x10, 17, 1) == 1;
			bool leadOffOn = Field(0x10, 12, 2) != 0;
			bool rToROn = Field(0x1D, 15, 1) == 1;
			double ecgRate = 512 >> Math.Min(2, Field(0x15, 22, 2));
			double ecgGain = 20 << Field(0x15, 16, 2);
			double bioZRate = 64 >> Field(0x18, 23, 1);
			double bioZGain = 10 << Field(0x18, 16, 2);
			int[] currents = { 0, 8, 16, 32, 48, 64, 80, 96 };
			double current = currents[Field(0x18, 4, 3)];
			int beatSamples = (int)Math.Round(ecgRate * 60 / heartRate);
			int rToR = (int)Math.Round(60 / heartRate * MasterClock / 256);
			long ecgSample = 0, bioZSample = 0;
			DateTime start = DateTime.UtcNow;
			for (int tick = 1; WaitFor(start, tick * 0.05); tick++)
			{
				double now = tick * 0.05;
				int timestamp = (int)(now * 1000);
				if (leadOffOn && tick % 20 == 0)
				{
					SendPacket(0x34, timestamp, new List<int> { max30001[0x01] });
				}
				List<int> ecg = new List<int>();
				for (; ecgOn && ecgSample < now * ecgRate; ecgSample++)
				{
					bool beat = ecgSample % beatSamples == 0;
					if (beat && ecg.Count != 0)
					{
						SendPacket(0x30, timestamp, ecg);
						ecg = new List<int>();
					}
					if (beat && paceOn)
					{
						// Pace group 0: a rising edge, then a falling one that is the last.
						List<int> pace = new List<int>(new int[18]);
						pace[0] = (((40 << 2) | 0x2) << 12) | ((80 << 2) | 0x1);
						SendPacket(0x31, timestamp, pace);
					}
					if (beat && rToROn && ecgSample != 0)
					{
						SendPacket(0x32, timestamp, new List<int> { rToR });
					}
					int counts = (int)Math.Round(Ecg(ecgSample / ecgRate) * ecgGain * 131072 / 1000);
					ecg.Add(((counts & 0x3FFFF) << 6) | (beat && paceOn ? 0 : 7));
				}
				if (ecg.Count != 0)
				{
					SendPacket(0x30, timestamp, ecg);
				}
				List<int> bioZ = new List<int>();
				for (; bioZOn && bioZSample < now * bioZRate; bioZSample++)
				{
					double ohms = 500 + 2 * Math.Sin(2 * Math.PI * 0.25 * bioZSample / bioZRate);
					int counts = (int)Math.Round(ohms * bioZGain * current * 524288 / 1000000);
					bioZ.Add((counts & 0xFFFFF) << 4);
				}
				if (bioZ.Count != 0)
				{
					SendPacket(0x33, timestamp, bioZ);
				}
			}
		}

		/// <summary>
		/// 100 samples a second of red, IR and green, each a DC level with a pulse at the heart
		/// rate; red's AC/DC over IR's AC/DC is the set ratio.
		/// </summary>
		void StreamMax30101()
		{
			long sample = 0;
			DateTime start = DateTime.UtcNow;
			for (int tick = 1; WaitFor(start, tick * 0.04); tick++)
			{
				List<int> data = new List<int>();
				for (; sample < tick * 4; sample++)
				{
					double phase = 2 * Math.PI * heartRate / 60 * sample / 100;
					double pulse = Math.Sin(phase) + 0.2 * Math.Sin(2 * phase);
					data.Add((int)(80000 * (1 + 0.01 * redIrRatio * pulse)));
					data.Add((int)(100000 * (1 + 0.01 * pulse)));
					data.Add((int)(50000 * (1 + 0.015 * pulse)));
				}
				SendPacket(0x13, tick * 40, data);
			}
		}
	}
}
