using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AlraVio.Common.Helpers;

namespace AlraVio
{
	/// <summary>
	/// This delegate is called by Bitview to read a register
	/// </summary>
	public delegate uint ReadRegisterCB(int regIndex);

	/// <summary>
	/// This delegate is called by Bitview to write a value to a register.
	/// </summary>
	public delegate void WriteRegisterCB(int regIndex, uint data);

	#region enums
	/// <summary>
	/// How to display the values of a bit range.
	/// </summary>
	public enum eBitFormat
	{
		/// <summary> Format the value as a hexadecimal number. </summary>
		eHex = 0,
		/// <summary> Format the value as a decimal number. </summary>
		eDec = 1,
		/// <summary> Format the value as a binary number. </summary>
		eBinary = 2,
	};
	#endregion



}
