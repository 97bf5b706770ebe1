/// <summary>
/// CRC-32 of downloaded files (the standard one: polynomial 0xEDB88320 reflected, initial and
/// final XOR 0xFFFFFFFF), compared with the CRC in GameResourceList.txt. Reads one byte per step
/// with a single 256-entry table.
/// </summary>
public class SlicingBy8
{
	private static readonly uint[] crcTable = makeTable ();

	/// <summary>
	/// Calculates the CRC-32 of the data; "123456789" gives 0xCBF43926.
	/// </summary>
	/// <returns>The CRC-32.</returns>
	/// <param name="data">Data.</param>
	public uint CalcCRC32 (byte[] data)
	{
		uint crc = 0xFFFFFFFF;
		for (int i = 0; i < data.Length; i++) {
			crc = crcTable [(crc ^ data [i]) & 0xFF] ^ (crc >> 8);
		}
		return ~crc;
	}

	private static uint[] makeTable ()
	{
		uint[] table = new uint[256];
		for (uint i = 0; i < 256; i++) {
			uint c = i;
			for (int k = 0; k < 8; k++) {
				c = ((c & 1) != 0) ? (0xEDB88320 ^ (c >> 1)) : (c >> 1);
			}
			table [i] = c;
		}
		return table;
	}
}
