/*
 * Collects bytes in an array that grows by 256 whenever it is full, and copies out only the
 * written part. Shorts are written big-endian, high byte first.
 */
using System;

public class ByteArrayOutputStream
{
	private byte[] buffer = null;
	private int index = 0;

	public ByteArrayOutputStream () 
	{
		buffer = new byte[256];
		index = 0;
	}

	public byte[] toByteArray ()
	{
		// An empty stream yields null rather than an empty array.
		if (index == 0) {
			return null;
		}
		byte[] buf = new byte[index];
		for (int i = 0; i < index; i++) {
			buf [i] = buffer [i];
		}
		return buf;
	}

	public void write (byte value) 
	{	
		if (buffer.Length <= index) {
			Array.Resize (ref buffer , buffer.Length + 256);
		}
		buffer[index ++] = value;			
	}

	public void write (short value) 
	{
		if (buffer.Length <= index) {
			Array.Resize (ref buffer , buffer.Length + 256);
		}
		// For example, 0x1234 writes 0x12 and then 0x34.
		buffer[index ++] = (byte)(( value >> 8 ) & 0xFF );		
		if (buffer.Length <= index) {
			Array.Resize (ref buffer , buffer.Length + 256);
		}
		buffer[index ++] = (byte)(value & 0xFF);	
	}

	public void close ()
	{
		buffer = null;
		index = 0;
	}
}
