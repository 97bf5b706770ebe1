// Stand-in for Unity.IO.Compression (GZipStream, InvalidDataException), handing on to System.IO.Compression.
using System;
using System.IO;

namespace Unity.IO.Compression
{
	/// <summary>
	/// Thrown when the data read is not valid gzip.
	/// </summary>
	public class InvalidDataException : Exception
	{
		public InvalidDataException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	/// <summary>
	/// A gzip stream over another stream.
	/// </summary>
	public class GZipStream : IDisposable
	{
		private System.IO.Compression.GZipStream stream;

		public GZipStream(Stream stream, CompressionMode mode)
		{
			this.stream = new System.IO.Compression.GZipStream(stream, mode == CompressionMode.Compress ? System.IO.Compression.CompressionMode.Compress : System.IO.Compression.CompressionMode.Decompress);
		}

		/// <summary>
		/// Reads until count bytes are read or the data ends; returns the number read.
		/// </summary>
		public int Read(byte[] array, int offset, int count)
		{
			try
			{
				return stream.ReadAtLeast(array.AsSpan(offset, count), count, false);
			}
			catch (System.IO.InvalidDataException e)
			{
				throw new InvalidDataException(e.Message, e);
			}
		}

		public void Dispose()
		{
			stream.Dispose();
		}
	}
}
