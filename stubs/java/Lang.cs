// Stands in for the maker's Java-compatibility runtime, java.lang: boxed numbers and parsing (JInteger, JLong,
// JShort, JByte), string helpers (JString, StringEx), JMath, JSystem, threads (JThread, JRunnable).
using System;
using System.Text;

namespace java.lang
{
	public class JInteger
	{
		public const int MAX_VALUE = int.MaxValue;

		private readonly int value_;

		public JInteger(int value)
		{
			value_ = value;
		}

		public int IntValue()
		{
			return value_;
		}

		public static int ParseInt(string s)
		{
			return ParseInt(s, 10);
		}

		// Java's Integer.parseInt: optional sign, digits of the radix, no spaces; else NumberFormatException.
		public static int ParseInt(string s, int radix)
		{
			long v = JLong.ParseSigned(s, radix);
			if (v < int.MinValue || v > int.MaxValue)
			{
				throw new FormatException("For input string: \"" + s + "\"");
			}
			return (int)v;
		}
	}

	public static class JLong
	{
		public static long ParseLong(string s)
		{
			return ParseSigned(s, 10);
		}

		internal static long ParseSigned(string s, int radix)
		{
			if (s == null || s.Length == 0)
			{
				throw new FormatException("For input string: \"" + s + "\"");
			}
			int i = 0;
			bool neg = false;
			if (s[0] == '-' || s[0] == '+')
			{
				neg = s[0] == '-';
				i = 1;
				if (s.Length == 1)
				{
					throw new FormatException("For input string: \"" + s + "\"");
				}
			}
			long v = 0;
			for (; i < s.Length; i++)
			{
				int d = Digit(s[i]);
				if (d < 0 || d >= radix)
				{
					throw new FormatException("For input string: \"" + s + "\"");
				}
				// Digits are summed as a negative value so that the most negative long still
				// parses. Past the range of long, the checked step throws OverflowException, which
				// is not a FormatException. Java's parsers throw NumberFormatException for
				// overflow too.
				v = checked(v * radix - d);
			}
			return neg ? v : checked(-v);
		}

		private static int Digit(char c)
		{
			if (c >= '0' && c <= '9') return c - '0';
			if (c >= 'a' && c <= 'z') return c - 'a' + 10;
			if (c >= 'A' && c <= 'Z') return c - 'A' + 10;
			return -1;
		}
	}

	public static class JShort
	{
		public static short ParseShort(string s)
		{
			int v = JInteger.ParseInt(s);
			if (v < short.MinValue || v > short.MaxValue)
			{
				throw new FormatException("Value out of range. Value:\"" + s + "\"");
			}
			return (short)v;
		}
	}

	public static class JByte
	{
		public static sbyte ParseByte(string s)
		{
			int v = JInteger.ParseInt(s);
			if (v < sbyte.MinValue || v > sbyte.MaxValue)
			{
				throw new FormatException("Value out of range. Value:\"" + s + "\"");
			}
			return (sbyte)v;
		}
	}

	public static class JString
	{
		public static string ValueOf(long v)
		{
			return v.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		// new String(byte[]): the text resources and server data are UTF-8.
		public static string New(byte[] bytes)
		{
			return Encoding.UTF8.GetString(bytes);
		}
	}

	// Java's String methods, called as StringEx.Length(s) or as s.Length().
	public static class StringEx
	{
		public static int Length(this string s)
		{
			return s.Length;
		}

		public static char CharAt(this string s, int index)
		{
			return s[index];
		}

		// Java's substring(begin): from begin to the end.
		public static string SubstringJ(this string s, int begin)
		{
			return s.Substring(begin);
		}

		// Java's substring(begin, end): end is exclusive.
		public static string SubstringJ(this string s, int begin, int end)
		{
			return s.Substring(begin, end - begin);
		}

		public static byte[] GetBytes(this string s)
		{
			return Encoding.UTF8.GetBytes(s);
		}
	}

	public static class JMath
	{
		public static int Abs(int v)
		{
			return v < 0 ? -v : v;
		}

		public static long Abs(long v)
		{
			return v < 0 ? -v : v;
		}

		public static float Abs(float v)
		{
			return Math.Abs(v);
		}

		public static double Abs(double v)
		{
			return Math.Abs(v);
		}

		public static double ToDegrees(double radians)
		{
			return radians * 180.0 / Math.PI;
		}
	}

	public static class JSystem
	{
		// the host's frame clock when it sets one, else the wall clock
		public static Func<long> Clock;

		public static long CurrentTimeMillis()
		{
			return Clock != null ? Clock() : DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		public static void Arraycopy(Array src, int srcPos, Array dest, int destPos, int length)
		{
			Array.Copy(src, srcPos, dest, destPos, length);
		}

		public static void Gc()
		{
			GC.Collect();
		}
	}

	public interface JRunnable
	{
		void Run();
	}

	public class JThread
	{
		private readonly System.Threading.Thread thread_;

		public JThread(JRunnable target)
			: this(new System.Threading.ThreadStart(target.Run))
		{
		}

		public JThread(System.Threading.ThreadStart start)
		{
			thread_ = new System.Threading.Thread(start);
			// Background threads do not keep the process alive. Java threads started from a
			// non-daemon thread are non-daemon and keep the JVM running. Here JoinAll is the only
			// wait for them.
			thread_.IsBackground = true;
		}

		private static readonly System.Collections.Generic.List<System.Threading.Thread> started_ = new System.Collections.Generic.List<System.Threading.Thread>();

		public void Start()
		{
			lock (started_)
			{
				started_.Add(thread_);
			}
			thread_.Start();
		}

		// host: waits (up to the time given) for the threads the game started to end
		public static void JoinAll(int millis)
		{
			System.Threading.Thread[] threads;
			lock (started_)
			{
				started_.RemoveAll(t => !t.IsAlive);
				threads = started_.ToArray();
			}
			foreach (System.Threading.Thread t in threads)
			{
				t.Join(millis);
			}
		}

		public static void Sleep(long millis)
		{
			System.Threading.Thread.Sleep((int)millis);
		}

		public static void Yield()
		{
			System.Threading.Thread.Yield();
		}
	}
}
