using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace AlraVio
{
	/// <summary>
	/// One register as RegisterControl shows it: its value, its width in bits, its fields listed
	/// most-significant first, and the rows of its description table.
	/// </summary>
	public class Register
	{
		public string RegIndex { get; set; }
		public string Description { get; set; }
		public string ReadOnly { get; set; }
		public int BitLength { get; set; }
		public uint Value { get; set; }
		public RectangleF ValueRectangle { get; set; }
		public List<BitInfo> BitInfo = new List<BitInfo>();
		public List<BitDescription> BitDescriptions = new List<BitDescription>();

		public class BitDescription
		{
			public string Index { get; set; }
			public string Type { get; set; }
			public string Name { get; set; }
			public string ResetValue { get; set; }
			public List<string> Description = new List<string>();
		}
	}

	/// <summary>
	/// One field of a register: Span bits wide, holding Value, drawn in bitFormat.
	/// </summary>
	public class BitInfo
	{
		public string Name { get; set; }
		public int Span { get; set; }
		public uint Value { get; set; }
		public string ReadOnly { get; set; }
		public eBitFormat bitFormat { get; set; }
		public bool Highlight { get; set; }
		public bool Editing { get; set; }
		public Rectangle ValueRectangle { get; set; }
	}

	public static class ConvertRegIndex
	{
		/// <summary>
		/// Turns a register index written in hex, with or without a trailing 'h' ("0Ah", "1F"),
		/// into the index the read and write callbacks take; -1 when it names no register.
		/// </summary>
		public static int Convert(string regIndex)
		{
			int index;
			if (regIndex != null && int.TryParse(regIndex.Trim().TrimEnd('h', 'H'), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out index))
			{
				return index;
			}
			return -1;
		}
	}
}
