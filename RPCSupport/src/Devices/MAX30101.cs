namespace RPCSupport.Devices
{
	/// <summary>
	/// The optical pulse sensor; streams red, IR and green samples until the next call.
	/// </summary>
	public class MAX30101 : ClientDevice
	{
		private const string CLASSNAME = "MAX30101";

		public MAX30101(RPCClient client) : base(client)
		{
		}

		public void StartStreaming()
		{
			Call(CLASSNAME, "StartStreaming", new string[] { });
		}
	}
}
