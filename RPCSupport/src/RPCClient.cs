using RPCSupport.Devices;
using RPCSupport.Pipelines;

namespace RPCSupport
{
	/// <summary>
	/// The program's link to the board: one Streaming and one device object per chip, kept for
	/// the program's life; Connect and Disconnect open and close the serial pipeline beneath them.
	/// A call is one line, "Class Method arg ...", answered by one reply line.
	/// </summary>
	public class RPCClient
	{
		public Streaming.Streaming streaming = new Streaming.Streaming();
		public MAX30001 MAX30001;
		public MAX30101 MAX30101;
		Pipeline pipeline;

		public RPCClient()
		{
			MAX30001 = new MAX30001(this);
			MAX30101 = new MAX30101(this);
		}

		public void Connect(string portName)
		{
			pipeline = new Pipeline(portName);
			streaming.Init(pipeline);
		}

		public void Disconnect()
		{
			streaming.Stop();
			pipeline.Disconnect();
		}

		public string Call(string className, string method, string[] args)
		{
			string line = className + " " + method;
			foreach (string arg in args)
			{
				line += " " + arg;
			}
			return pipeline.Call(line);
		}

		/// <summary>
		/// Any call stops the board's stream; this one does nothing else.
		/// </summary>
		public void StopStreaming()
		{
			Call("Board", "StopStreaming", new string[] { });
		}
	}

	/// <summary>
	/// A chip on the board, reached through the client; keeps the last reply for the
	/// GetReturnValue methods.
	/// </summary>
	public class ClientDevice
	{
		RPCClient client;
		string reply;

		public ClientDevice(RPCClient client)
		{
			this.client = client;
		}

		protected void Call(string className, string method, string[] args)
		{
			reply = client.Call(className, method, args);
		}

		protected int GetReturnValue_Int()
		{
			return int.Parse(reply, System.Globalization.NumberStyles.HexNumber);
		}

		protected byte GetReturnValue_Byte()
		{
			return (byte)GetReturnValue_Int();
		}
	}
}
