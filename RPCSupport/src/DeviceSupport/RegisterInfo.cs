using System.Collections.Generic;

namespace RPCSupport.DeviceSupport
{
	/// <summary>
	/// One register of a device: where it is, what it is called, its bytes most significant
	/// first in data, their value in dataField, and its bit fields.
	/// </summary>
	public class RegisterInfo
	{
		/// <summary>
		/// An Address register is a command: writing its address acts, and it holds no value.
		/// </summary>
		public enum RegisterType
		{
			Value,
			Address
		}

		public int address;
		public string name;
		public string detailedName;
		public int numBytes;
		public int dataField;
		public int[] data;
		public RegisterType type;
		public RegisterBitDescriptions description = new RegisterBitDescriptions();
	}

	public class RegisterBitDescriptions
	{
		public List<RegisterBitDescription> list = new List<RegisterBitDescription>();

		/// <summary>
		/// bit is the field's position as text ("7" or "23:22"); Index and Width are its low bit
		/// and width once worked out from it.
		/// </summary>
		public class RegisterBitDescription
		{
			public string bit;
			public string name;
			public string description;
			public int Index;
			public int Width;
		}
	}
}
