// Stands in for java.io streams (as the decompiled Java code uses them), over .NET streams.
using System.IO;

namespace java.io
{
	public class InputStream
	{
		public readonly Stream stream_;

		public InputStream(Stream s)
		{
			stream_ = s;
		}

		// n bytes or EndOfStreamException
		internal byte[] ReadBytes(int n)
		{
			byte[] b = new byte[n];
			stream_.ReadExactly(b, 0, n);
			return b;
		}

		public void Close()
		{
			stream_.Dispose();
		}
	}

	public class OutputStream
	{
		public readonly Stream stream_;

		public OutputStream(Stream s)
		{
			stream_ = s;
		}
	}

	public class ByteArrayInputStream : InputStream
	{
		public ByteArrayInputStream(byte[] b) : base(new MemoryStream(b, false))
		{
		}
	}

	public class DataInputStream : InputStream
	{
		public DataInputStream(InputStream s) : base(s.stream_)
		{
		}

		// big-endian, as Java writes it
		public int ReadInt()
		{
			byte[] b = ReadBytes(4);
			return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
		}

		public int Read(byte[] b)
		{
			return stream_.ReadAtLeast(b, b.Length, false);
		}
	}
}
