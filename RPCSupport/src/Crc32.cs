namespace MaximSupport
{
	/// <summary>
	/// CRC-32 (polynomial EDB88320h, as zlib computes it) over 32-bit words, each taken as four
	/// bytes, least significant first. A CRC starts at 0 and each call carries it on.
	/// </summary>
	public static class Crc32
	{
		public static uint crc32Value(uint crc, uint data)
		{
			crc = ~crc;
			for (int i = 0; i < 4; i++)
			{
				crc ^= (data >> (8 * i)) & 0xFF;
				for (int bit = 0; bit < 8; bit++)
				{
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			return ~crc;
		}

		public static uint crc32(uint crc, int[] data, uint length)
		{
			for (int i = 0; i < length; i++)
			{
				crc = crc32Value(crc, (uint)data[i]);
			}
			return crc;
		}
	}
}
