/*
 * Declares a contract for reading and writing device registers by address.
 */
namespace RPCSupport.Devices
{
	public interface IRegisterDevice
	{
		int ReadReg(byte addr);
		void WriteReg(byte addr, int data);
	}
}
