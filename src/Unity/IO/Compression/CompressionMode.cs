/*
 * Selects the direction of a stream, with Decompress as 0 and Compress as 1.
 */
namespace Unity.IO.Compression
{
	public enum CompressionMode
	{
		Decompress,
		Compress
	}
}
