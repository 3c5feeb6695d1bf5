namespace RPCSupport.Devices
{
	/// <summary>
	/// The ECG and bio-impedance chip; its registers are 24 bits wide.
	/// </summary>
	public class MAX30001 : ClientDevice, IRegisterDevice
	{
		private const string CLASSNAME = "MAX30001";

		public MAX30001(RPCClient client) : base(client)
		{
		}

		public int ReadReg(byte addr)
		{
			Call(CLASSNAME, "ReadReg", new string[] { addr.ToString("X2") });
			return GetReturnValue_Int();
		}

		public void WriteReg(byte addr, int data)
		{
			Call(CLASSNAME, "WriteReg", new string[] { addr.ToString("X2"), data.ToString("X6") });
		}

		/// <summary>
		/// Streams the channels that the chip's enable bits turn on, until the next call.
		/// </summary>
		public void StartStreaming()
		{
			Call(CLASSNAME, "StartStreaming", new string[] { });
		}
	}
}
