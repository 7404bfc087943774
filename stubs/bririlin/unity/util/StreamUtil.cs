// Stands in for the maker's bririlin StreamUtil (bririlin.unity.util): big-endian reads and writes of
// numbers, strings and byte blocks on java.io streams, as Java's DataInput/DataOutput lay them out.
using System;
using System.IO;
using System.Text;
using java.io;

namespace bririlin.unity.util
{
	public static class StreamUtil
	{
		// One byte 0..255; the end of the stream is an error.
		public static byte ReadUnsignedByte(InputStream stream)
		{
			int b = stream.Read();
			if (b < 0)
			{
				throw new EndOfStreamException();
			}
			return (byte)b;
		}

		public static sbyte ReadByte(InputStream stream)
		{
			return (sbyte)ReadUnsignedByte(stream);
		}

		public static bool ReadBoolean(InputStream stream)
		{
			return ReadUnsignedByte(stream) != 0;
		}

		public static short ReadShort(InputStream stream)
		{
			int hi = ReadUnsignedByte(stream);
			return (short)((hi << 8) | ReadUnsignedByte(stream));
		}

		public static int ReadInt(InputStream stream)
		{
			int v = 0;
			for (int i = 0; i < 4; i++)
			{
				v = (v << 8) | ReadUnsignedByte(stream);
			}
			return v;
		}

		public static long ReadLong(InputStream stream)
		{
			long v = 0;
			for (int i = 0; i < 8; i++)
			{
				v = (v << 8) | (long)ReadUnsignedByte(stream);
			}
			return v;
		}

		public static float ReadFloat(InputStream stream)
		{
			return BitConverter.Int32BitsToSingle(ReadInt(stream));
		}

		public static double ReadDouble(InputStream stream)
		{
			return BitConverter.Int64BitsToDouble(ReadLong(stream));
		}

		// A string written by WriteString: a short byte count (-1 for null), then the UTF-8 bytes.
		public static string ReadString(InputStream stream)
		{
			int len = ReadShort(stream);
			if (len < 0)
			{
				return null;
			}
			return Encoding.UTF8.GetString(ReadFully(stream, len));
		}

		// With withLength, a block written by Write(os, data, true) (an int count, then the bytes);
		// otherwise everything up to the end of the stream.
		public static byte[] Read(InputStream stream, bool withLength)
		{
			if (withLength)
			{
				int len = ReadInt(stream);
				return len < 0 ? null : ReadFully(stream, len);
			}
			MemoryStream ms = new MemoryStream();
			byte[] buf = new byte[4096];
			int n;
			while ((n = stream.Read(buf, 0, buf.Length)) > 0)
			{
				ms.Write(buf, 0, n);
			}
			return ms.ToArray();
		}

		public static byte[] Read(InputStream stream)
		{
			return Read(stream, false);
		}

		private static byte[] ReadFully(InputStream stream, int len)
		{
			byte[] buf = new byte[len];
			int off = 0;
			while (off < len)
			{
				int n = stream.Read(buf, off, len - off);
				if (n <= 0)
				{
					throw new EndOfStreamException();
				}
				off += n;
			}
			return buf;
		}

		public static void WriteByte(OutputStream os, int v)
		{
			os.Write(v & 0xff);
		}

		public static void WriteBoolean(OutputStream os, bool v)
		{
			os.Write(v ? 1 : 0);
		}

		public static void WriteShort(OutputStream os, int v)
		{
			os.Write((v >> 8) & 0xff);
			os.Write(v & 0xff);
		}

		public static void WriteInt(OutputStream os, int v)
		{
			for (int s = 24; s >= 0; s -= 8)
			{
				os.Write((v >> s) & 0xff);
			}
		}

		public static void WriteLong(OutputStream os, long v)
		{
			for (int s = 56; s >= 0; s -= 8)
			{
				os.Write((int)(v >> s) & 0xff);
			}
		}

		public static void WriteFloat(OutputStream os, float v)
		{
			WriteInt(os, BitConverter.SingleToInt32Bits(v));
		}

		public static void WriteDouble(OutputStream os, double v)
		{
			WriteLong(os, BitConverter.DoubleToInt64Bits(v));
		}

		public static void WriteString(OutputStream os, string v)
		{
			if (v == null)
			{
				WriteShort(os, -1);
				return;
			}
			byte[] b = Encoding.UTF8.GetBytes(v);
			WriteShort(os, b.Length);
			os.Write(b, 0, b.Length);
		}

		public static void Write(OutputStream os, byte[] data, bool withLength)
		{
			if (withLength)
			{
				WriteInt(os, data == null ? -1 : data.Length);
			}
			if (data != null)
			{
				os.Write(data, 0, data.Length);
			}
		}
	}
}
