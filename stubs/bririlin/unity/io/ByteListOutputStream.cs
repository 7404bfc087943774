// Stands in for the maker's bririlin ByteListOutputStream (bririlin.unity.io): an output stream that
// collects bytes and gives any stretch of them back.
using System;
using System.Collections.Generic;
using java.io;

namespace bririlin.unity.io
{
	public class ByteListOutputStream : OutputStream
	{
		private readonly List<byte> bytes_ = new List<byte>();

		public override void Write(int b)
		{
			bytes_.Add((byte)b);
		}

		public int Size()
		{
			return bytes_.Count;
		}

		public byte[] ToByteArray(int off, int len)
		{
			return bytes_.GetRange(off, len).ToArray();
		}
	}
}
