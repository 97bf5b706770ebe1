/*
 * Values 0, 1 and 2 match the DEFLATE block-type field for stored, fixed-Huffman and
 * dynamic-Huffman blocks.
 */
namespace Unity.IO.Compression
{
	internal enum BlockType
	{
		Uncompressed = 0,
		Static = 1,
		Dynamic = 2
	}
}
