using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using RPCSupport.Devices;

namespace RPCSupport.DeviceSupport
{
	/// <summary>
	/// Reads and writes a device's registers as its register map lists them. The map ships in
	/// this assembly as Devices/NAME.registers: a register line is "address, name, detailed name,
	/// bytes, type" split by tabs, and each of its bit lines starts with a tab: "bit, name,
	/// description".
	/// </summary>
	public class DeviceController
	{
		IRegisterDevice device;

		public RegisterInfo[] InfoArray { get; private set; }

		public DeviceController(IRegisterDevice device, string mapName)
		{
			this.device = device;
			List<RegisterInfo> infos = new List<RegisterInfo>();
			Stream stream = typeof(DeviceController).Assembly.GetManifestResourceStream("RPCSupport.Devices." + mapName + ".registers");
			using (StreamReader reader = new StreamReader(stream))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					string[] fields = line.Split('\t');
					if (line.StartsWith("\t"))
					{
						infos[infos.Count - 1].description.list.Add(new RegisterBitDescriptions.RegisterBitDescription { bit = fields[1], name = fields[2], description = fields[3] });
					}
					else if (line.Length != 0 && !line.StartsWith("#"))
					{
						RegisterInfo info = new RegisterInfo();
						info.address = int.Parse(fields[0], NumberStyles.HexNumber);
						info.name = fields[1];
						info.detailedName = fields[2];
						info.numBytes = int.Parse(fields[3]);
						info.data = new int[info.numBytes];
						info.type = (RegisterInfo.RegisterType)Enum.Parse(typeof(RegisterInfo.RegisterType), fields[4]);
						infos.Add(info);
					}
				}
			}
			InfoArray = infos.ToArray();
		}

		public void ReadRegister(RegisterInfo reg)
		{
			reg.dataField = device.ReadReg((byte)reg.address);
			for (int i = 0; i < reg.numBytes; i++)
			{
				reg.data[i] = (reg.dataField >> (8 * (reg.numBytes - 1 - i))) & 0xFF;
			}
		}

		/// <summary>
		/// Writes the register's data bytes, most significant first, as one value.
		/// </summary>
		public void WriteRegister(RegisterInfo reg)
		{
			int value = 0;
			for (int i = 0; i < reg.numBytes; i++)
			{
				value = (value << 8) | (reg.data[i] & 0xFF);
			}
			reg.dataField = value;
			device.WriteReg((byte)reg.address, value);
		}

		/// <summary>
		/// Address registers are commands, so they are neither read nor written here.
		/// </summary>
		public void ReadAll()
		{
			foreach (RegisterInfo reg in InfoArray)
			{
				if (reg.type != RegisterInfo.RegisterType.Address)
				{
					ReadRegister(reg);
				}
			}
		}

		public void WriteAll()
		{
			foreach (RegisterInfo reg in InfoArray)
			{
				if (reg.type != RegisterInfo.RegisterType.Address)
				{
					WriteRegister(reg);
				}
			}
		}
	}
}
