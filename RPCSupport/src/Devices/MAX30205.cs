/*
 * Sends named remote calls through the inherited ClientDevice.Call and, for ReadReg and ReadTemp,
 * reads a byte reply with GetReturnValue_Byte after the call.
 */
namespace RPCSupport.Devices
{
	public class MAX30205 : ClientDevice
	{
		private const string CLASSNAME = "MAX30205";
		
		int slaveAddress;

		public MAX30205(RPCClient client, int slaveAddress) : base(client) 
		{
			this.slaveAddress = slaveAddress;
		}

		public byte ReadReg(byte addr)
		{
			// The address is sent as two uppercase hex digits, so 0x0A is sent as "0A"; WriteReg
			// formats its data byte the same way.
			Call(CLASSNAME, "ReadReg", new string[]{addr.ToString("X2")});
			return GetReturnValue_Byte();
		}
		
		public void WriteReg(byte addr, byte data)
		{
			Call(CLASSNAME, "WriteReg", new string[]{addr.ToString("X2"), data.ToString("X2")});
		}

		public void StartConv()
		{
			Call(CLASSNAME, "StartConv", new string[]{});
		}
		
		public float ReadTemp()
		{
			Call(CLASSNAME, "ReadTemp", new string[]{});
			return GetReturnValue_Byte();
		}
		
		public void Shutdown(bool state)
		{
			// The flag is sent as the literal text "true" or "false", not as hex.
			Call(CLASSNAME, "Shutdown", new string[]{state?"true":"false"});
		}
	}
}
