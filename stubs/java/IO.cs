// Stands in for the maker's Java-compatibility runtime, java.io: Java-style byte streams. Reads give -1 at
// the end; ByteArrayOutputStream collects into a .NET MemoryStream; DataOutputStream passes bytes on.
using System;
using System.IO;

namespace java.io
{
	public abstract class InputStream
	{
		// One byte 0..255, or -1 at the end of the stream.
		public abstract int Read();

		// Up to len bytes into b at off; the count read, or -1 at the end of the stream.
		public virtual int Read(byte[] b, int off, int len)
		{
			if (len == 0)
			{
				return 0;
			}
			int c = Read();
			if (c < 0)
			{
				return -1;
			}
			b[off] = (byte)c;
			int n = 1;
			for (; n < len; n++)
			{
				c = Read();
				if (c < 0)
				{
					break;
				}
				b[off + n] = (byte)c;
			}
			return n;
		}

		public virtual void Close()
		{
		}
	}

	public abstract class OutputStream
	{
		public abstract void Write(int b);

		public virtual void Write(byte[] b, int off, int len)
		{
			for (int i = 0; i < len; i++)
			{
				Write(b[off + i]);
			}
		}

		public virtual void Flush()
		{
		}

		public virtual void Close()
		{
		}
	}

	public class ByteArrayInputStream : InputStream
	{
		private readonly byte[] buf_;
		private int pos_;

		public ByteArrayInputStream(byte[] buf)
		{
			buf_ = buf;
		}

		public override int Read()
		{
			return pos_ < buf_.Length ? buf_[pos_++] : -1;
		}

		public override int Read(byte[] b, int off, int len)
		{
			if (pos_ >= buf_.Length)
			{
				return len == 0 ? 0 : -1;
			}
			int n = Math.Min(len, buf_.Length - pos_);
			Array.Copy(buf_, pos_, b, off, n);
			pos_ += n;
			return n;
		}

		public long Skip(long n)
		{
			long k = Math.Max(0, Math.Min(n, buf_.Length - pos_));
			pos_ += (int)k;
			return k;
		}
	}

	public class ByteArrayOutputStream : OutputStream
	{
		private readonly MemoryStream buf_ = new MemoryStream();

		public override void Write(int b)
		{
			buf_.WriteByte((byte)b);
		}

		public override void Write(byte[] b, int off, int len)
		{
			buf_.Write(b, off, len);
		}

		public byte[] ToByteArray()
		{
			return buf_.ToArray();
		}
	}

	// Passes bytes on to the stream it wraps.
	public class DataOutputStream : OutputStream
	{
		/// <summary>
		/// Close is the empty base one here, so the wrapped stream stays open; Java's
		/// DataOutputStream flushes and then closes the stream it wraps.
		/// </summary>
		private readonly OutputStream out_;

		public DataOutputStream(OutputStream output)
		{
			out_ = output;
		}

		public override void Write(int b)
		{
			out_.Write(b);
		}

		public override void Write(byte[] b, int off, int len)
		{
			out_.Write(b, off, len);
		}

		public override void Flush()
		{
			out_.Flush();
		}
	}
}
