using System;

namespace AlraVio.Common.Helpers
{
	#region eValueType
	/// <summary> This is an enum for specifying different data types. </summary>
	public enum eValueType
	{
		/// <summary> Integer that can be converted to an int. </summary>
		Integer,
		/// <summary> Hex number in the format 0xMMMM_MMMM_MMMM. </summary>
		Hex,
		/// <summary> Binary number in the format 0bNNNN_..._NNNN </summary>
		Binary,
		/// <summary> A single character. </summary>
		Character,
		/// <summary> A string of ascii text </summary>
		String,
		/// <summary> A real number. </summary>
		Float
	}
	#endregion
}
