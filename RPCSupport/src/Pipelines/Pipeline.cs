using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace RPCSupport.Pipelines
{
	/// <summary>
	/// The serial connection to the board. One thread reads the port and splits what arrives:
	/// stream words (hex, each followed by one space) go to Read, and reply lines (ended by a line
	/// feed, holding no space) go to Call. So a call made while the board streams gets its own
	/// reply, and no stream text is taken for one.
	/// </summary>
	public class Pipeline
	{
		public const int TimeoutMs = 500;

		SerialPort port;
		Thread reader;
		volatile bool closing;
		readonly object gate = new object();
		readonly object callGate = new object();
		Queue<char> streamText = new Queue<char>();
		Queue<string> replies = new Queue<string>();
		StringBuilder word = new StringBuilder();

		public Pipeline(string portName)
		{
			port = new SerialPort(portName, 115200);
			port.ReadTimeout = 100;
			port.WriteTimeout = TimeoutMs;
			port.Open();
			reader = new Thread(ReadPort);
			reader.IsBackground = true;
			reader.Start();
		}

		public bool IsConnected()
		{
			return !closing && port.IsOpen;
		}

		public void Disconnect()
		{
			closing = true;
			reader.Join();
			port.Close();
		}

		/// <summary>
		/// Mono's SerialPort.Read(char[]) loses what it read on a time-out, so the base stream is
		/// read instead.
		/// </summary>
		void ReadPort()
		{
			byte[] buffer = new byte[256];
			while (!closing)
			{
				int n;
				try
				{
					n = port.BaseStream.Read(buffer, 0, buffer.Length);
				}
				catch (TimeoutException)
				{
					continue;
				}
				lock (gate)
				{
					for (int i = 0; i < n; i++)
					{
						char ch = (char)buffer[i];
						if (ch == ' ')
						{
							foreach (char c in word.ToString())
							{
								streamText.Enqueue(c);
							}
							streamText.Enqueue(ch);
							word.Clear();
						}
						else if (ch == '\n')
						{
							replies.Enqueue(word.ToString().TrimEnd('\r'));
							word.Clear();
						}
						else
						{
							word.Append(ch);
						}
					}
					Monitor.PulseAll(gate);
				}
			}
		}

		/// <summary>
		/// Gives back up to count characters of stream text, or 0 when none arrives in time.
		/// </summary>
		public int Read(char[] data, int offset, int count)
		{
			lock (gate)
			{
				if (!Await(() => streamText.Count != 0, TimeoutMs))
				{
					return 0;
				}
				int n = 0;
				while (n < count && streamText.Count != 0)
				{
					data[offset + n++] = streamText.Dequeue();
				}
				return n;
			}
		}

		/// <summary>
		/// Sends one line and waits for its one reply line.
		/// </summary>
		public string Call(string line)
		{
			lock (callGate)
			{
				lock (gate)
				{
					replies.Clear();
				}
				port.Write(line + "\n");
				lock (gate)
				{
					if (!Await(() => replies.Count != 0, TimeoutMs * 4))
					{
						throw new TimeoutException("No reply to: " + line);
					}
					return replies.Dequeue();
				}
			}
		}

		/// <summary>
		/// Waits, holding gate, until ready is true or the time is up; the reader thread pulses
		/// gate whenever it has taken in more.
		/// </summary>
		bool Await(Func<bool> ready, int milliseconds)
		{
			DateTime deadline = DateTime.UtcNow.AddMilliseconds(milliseconds);
			while (!ready())
			{
				TimeSpan left = deadline - DateTime.UtcNow;
				if (left <= TimeSpan.Zero)
				{
					return false;
				}
				Monitor.Wait(gate, left);
			}
			return true;
		}

		public void LogStream(string text)
		{
			Trace.WriteLine(text);
		}
	}
}
